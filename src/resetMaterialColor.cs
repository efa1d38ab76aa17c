/*
 * Sets this renderer's material colour to opaque white on start. Using material gives the renderer
 * its own copy, so the shared material is not changed.
 */
using UnityEngine;

public class resetMaterialColor : MonoBehaviour 
{
    void Start() 
    {
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
    }
}
