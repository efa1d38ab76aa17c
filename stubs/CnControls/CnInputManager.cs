// Stand-in for CnControls' input manager: hands on to the engine's Input. The on-screen joysticks
// and buttons that it would add are not rebuilt.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
    }
}
