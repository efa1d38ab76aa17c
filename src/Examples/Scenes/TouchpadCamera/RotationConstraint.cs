/*
 * Limits the pitch about the local x axis to between Min and Max degrees of the pitch the object
 * had on wake. Awake builds the two bound rotations from that starting pitch. LateUpdate runs
 * after other scripts have turned the object that frame. If the pitch is outside the bounds, it
 * snaps back to the nearer bound.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
    public partial class RotationConstraint : MonoBehaviour
    {
        public float Min = -15F;
        public float Max = 15F;

        private Transform _transformCache;
        private float _range;
        private Vector3 _rotateAround;
        private Quaternion _minQuaternion, _maxQuaternion;
        
        private void Awake()
        {
            _transformCache = transform;
            _rotateAround = Vector3.right;            
            var forwardRotation = Quaternion.AngleAxis(_transformCache.localRotation.eulerAngles[0], _rotateAround);
            _minQuaternion = forwardRotation*Quaternion.AngleAxis(Min, _rotateAround);
            _maxQuaternion = forwardRotation*Quaternion.AngleAxis(Max, _rotateAround);
            // The span between the bounds. A pitch is inside only when it is within this span of
            // both bounds.
            _range = Max - Min;            
        }

        private void LateUpdate()
        {
            Quaternion localRotation = _transformCache.localRotation;
            var currentRotation = Quaternion.AngleAxis(localRotation.eulerAngles[0], _rotateAround);
            // Quaternion.Angle returns 0 to 180 degrees, so the 0/360 wrap of eulerAngles does not
            // upset the comparison.
            float minAngle = Quaternion.Angle(currentRotation, _minQuaternion);
            float maxAngle = Quaternion.Angle(currentRotation, _maxQuaternion);
            
            // Example with Min -15, Max 15 and a start pitch of 0, so the range is 30: a pitch of
            // 20 is 35 from min and 5 from max, so it is outside.
            bool lookingInsideBound = (minAngle <= _range) && (maxAngle <= _range);
            if (lookingInsideBound)
                return;

            var angle = localRotation.eulerAngles;
            // A larger distance to min means max is nearer. In the example above the pitch snaps
            // to 15.
            if (minAngle > maxAngle)
            {
                angle[0] = _maxQuaternion.eulerAngles[0];
            }
            else
            {
                angle[0] = _minQuaternion.eulerAngles[0];
            }            
            _transformCache.localEulerAngles = angle;

        }
    }
}
