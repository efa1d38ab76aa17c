/*
 * Drifts a cloud toward x = 0 and slowly along +z at a random speed, and destroys it once x passes
 * ±25.
 */
using UnityEngine;

public class CloudMover : MonoBehaviour 
{
    float               speed;
    float               dir;
	
	void Awake () 
    {
        // The integer overload excludes the maximum, so speed is a whole number from 2 to 11.
        speed   = Random.Range(2, 12);

        if(transform.position.x>=0)
        {
            dir = -1;
        }
        else
        {
            dir = 1;
        }
	}
	
	void Update () 
    {
        transform.position += new Vector3(0.1f*dir, 0, 0.035f) * Time.deltaTime * speed;

        if(transform.position.x>25 || transform.position.x<-25)
        {
            Destroy(gameObject);
        }
	}
}
