/*
 * Offsets this object's local x once at startup from the screen's width-to-height ratio and leaves
 * y and z alone; ratios above 1.6 up to 1.67, and any ratio outside 1.3 to 1.78, get no shift.
 */
using UnityEngine;

public class fixButtonPositionOnAllResolutions : MonoBehaviour {
	private float positionFix;
	private float initialPosition;

	void Start () {
		initialPosition = transform.localPosition.x;
		float currentHorizontalResolution = Screen.width;
		float currentVerticalResolution = Screen.height;
		float currentResolutionRatio = currentHorizontalResolution / currentVerticalResolution;
		if(currentResolutionRatio <= 1.67f && currentResolutionRatio > 1.6f) {
			positionFix = 0;
		} else if(currentResolutionRatio > 1.67f && currentResolutionRatio <= 1.78f) {
			// Wider screens push the object away from x zero: 16:9 gives a ratio of about 1.778,
			// so (1.778 - 1.67) * 3.4 ≈ 0.37.
			positionFix = (currentResolutionRatio - 1.67f) * 3.4f;
			if(initialPosition >= 0) {
				positionFix*= 1;
			} else {
				positionFix*= -1;
			}
		} else if (currentResolutionRatio >= 1.5f && currentResolutionRatio <= 1.6f ) {
			positionFix = (1.67f - currentResolutionRatio) * 3f;
			if(initialPosition >= 0) {
				positionFix*= -1;
			} else {
				positionFix*= 1;
			}
		} else if (currentResolutionRatio >= 1.3f && currentResolutionRatio < 1.5f) {
			// At 4:3 (1.333) the shift is (1.67 - 1.333) * 5.2 ≈ 1.75 toward x zero.
			positionFix = (1.67f - currentResolutionRatio) * 5.2f;
			if(initialPosition >= 0) {
				positionFix*= -1;
			} else {
				positionFix*= 1;
			}
		}
		transform.localPosition = new Vector3(initialPosition + positionFix, transform.localPosition.y, transform.localPosition.z);
	}
}
