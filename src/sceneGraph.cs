/*
 * Keeps a static array of every object tagged Base, gathered in Awake. It answers graph queries
 * over that array through each base's baseManager: finding a base by nodeID, highlighting the
 * bases a selected one can reach, and testing whether a sender lists a receiver. The static
 * methods need Awake to have run in the scene first.
 */
using UnityEngine;
using System.Collections;



public partial class sceneGraph : MonoBehaviour 
{
    public static GameObject[] basesInTheScene;

    void Awake()
    {
        basesInTheScene = GameObject.FindGameObjectsWithTag("Base");       
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
    }

    void debugBases()
    {
        foreach(GameObject _base in basesInTheScene)
        {
            print(_base.name);
        }
    }

    public static void highlightNeighbours(GameObject _selectedBase)
    {
        for(int i=0; i<_selectedBase.GetComponent<baseManager>().nodesInReach.Length; i++)
        {
            // Every ID in nodesInReach must match a base in the scene. Otherwise the lookup
            // returns null and GetComponent is called on null.
            findObjectFromNodeID(_selectedBase.GetComponent<baseManager>().nodesInReach[i]).GetComponent<baseManager>().isHighlighted = true;
        }      
    }

    public static GameObject findObjectFromNodeID(int _nodeID)
    {
        GameObject foundBase = null;

        // The loop does not stop early, so with duplicate nodeIDs the last match wins. With no
        // match, the result is null.
        for(int i=0; i<basesInTheScene.Length; i++)
        {
            if(basesInTheScene[i].GetComponent<baseManager>().nodeID == _nodeID)
            {
                foundBase = basesInTheScene[i];
            }
        }
        return foundBase;
    }

    public static bool checkPathBetweenBases(GameObject _recieverBase, GameObject _senderBase)
    {
        int recieverID = _recieverBase.GetComponent<baseManager>().nodeID;
        int[] possibleRecievers = _senderBase.GetComponent<baseManager>().nodesInReach;
        int count = 0;

        // The check is one-way: only the sender's list is searched, so A reaching B does not mean
        // B reaches A.
        for(int i=0; i<possibleRecievers.Length; i++)
        {
            if(possibleRecievers[i] == recieverID)
            {
                count += 1;
            }
        }

        if(count == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
