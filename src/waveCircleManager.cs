/*
 * Destroys this object once its target is gone. Checking starts three seconds after Start, and
 * Unity's bool test treats a destroyed target as false.
 */
using UnityEngine;
using System.Collections;



public partial class waveCircleManager : MonoBehaviour 
{
    bool runUpdate;
    public GameObject target;

    IEnumerator Start () 
    {
        runUpdate = false;
        yield return new WaitForSeconds(3);
        runUpdate = true;
    }
    void Update () 
    {
        if(runUpdate)
        {
            if(!target)
            {
                Destroy(gameObject);
            }
        }
    }
}
