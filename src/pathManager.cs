/*
 * Holds a waypoint route between two node IDs. In the scene view it draws the route as a line
 * strip, red in reverse mode and green otherwise.
 */
using UnityEngine;



public class pathManager : MonoBehaviour 
{
    public int fromNodeID;
    public int toNodeID;
    public Transform[] waypoints;
    public bool reverseMode;
    
    void OnDrawGizmos()
    {
        if(waypoints!=null)
        {
            if(reverseMode==true)
            {
                Gizmos.color = Color.red;
            }
            else
            {
                Gizmos.color = Color.green;
            }

            // Each segment joins waypoint i-1 to waypoint i, so n waypoints draw n-1 lines, and a
            // single waypoint draws nothing.
            for(int i=0; i<waypoints.Length; i++)
            {
                Vector3 wayPosition    = waypoints[i].position;
                
                if(i>0)
                {
                    Vector3 lastPosition   = waypoints[i-1].position;                   
                    Gizmos.DrawLine(lastPosition, wayPosition);
                }    
            }  
        }    
    }
}
