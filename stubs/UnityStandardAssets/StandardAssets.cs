// Stand-ins for the two Unity Standard Assets classes the scripts build on: the camera rigs' base
// class, and the 2D platformer character that Platformer2DUserControl drives.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour { }
}

namespace UnityStandardAssets.Copy._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 10f, jumpHeight = 1f;

        // Moves the object sideways by move at maxSpeed, and up by jumpHeight on a jump.
        public void Move(float move, bool jump)
        {
            transform.position += new Vector3(move * maxSpeed * Time.deltaTime, jump ? jumpHeight : 0f, 0f);
        }
    }
}
