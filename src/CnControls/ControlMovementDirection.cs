/*
 * Flags enum of movement axes; Both is the Horizontal and Vertical bits combined.
 */
using System;


#pragma warning disable 1591

namespace CnControls
{
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 0x1,
		Vertical = 0x2,
		Both = 0x3
	}
}
