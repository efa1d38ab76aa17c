/*
 * Turns touch and left-click releases into base selection and orders while the game is running.
 * The first tap on a player base half-selects it and highlights its neighbours, and a second tap
 * on the same base fully selects it. A tap on another base then sets canCreateTroops on the
 * selected base and clears the selection. For a ground base this happens only when
 * sceneGraph.checkPathBetweenBases returns true. Tapping the Deactivator object clears everything,
 * and selectedBase and selectionLevel are public statics that other scripts can read.
 */
using UnityEngine;
using System.Collections;

public partial class globalTouchManager : MonoBehaviour {

	/// <summary>
	/// 0 with nothing selected, 1 after the first tap on a player base, 2 after the second tap on
	/// the same base.
	/// </summary>
	public static int selectionLevel;
	/// <summary>
	/// When false, touchManager ignores every tap and click.
	/// </summary>
	public static bool tapEnabled;
	private RaycastHit hitInfo;
	private Ray ray;
	/// <summary>
	/// objectTapped starts as the Deactivator object and then holds the last object hit;
	/// selectedBase is null whenever nothing is selected.
	/// </summary>
	public static GameObject objectTapped, selectedBase;
	public GameObject selectionCircle;
	private GameObject selectionCircleTarget;
	/// <summary>
	/// Collected once in Awake; deactiveSelection resets flags only on these bases.
	/// </summary>
	private GameObject[] baseObjects;

	void Awake()
	{
		tapEnabled = true;
		baseObjects=GameObject.FindGameObjectsWithTag("Base");
		objectTapped=GameObject.FindGameObjectWithTag("Deactivator");
	}
	// Use this for initialization
	IEnumerator Start () {

		selectedBase = null;
		selectionLevel = 0;
		selectionCircleTarget = null;

		yield return new WaitForSeconds(1);

	}
	
	// Update is called once per frame
	void Update () {

		if(!gameManager.GameIsFinished)
		{
			// A new coroutine starts each frame; most end at once because no release happened,
			// while one that issues an order finishes after a 0.02 s wait.
			StartCoroutine(touchManager() );
		}

	}

	IEnumerator touchManager()
	{
		// Touch and mouse both act on release, so a touch that is also reported as a mouse click
		// acts once.
		if (Input.touches.Length >0 && Input.touches[0].phase == TouchPhase.Ended && tapEnabled) {
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		} else
		if (Input.GetMouseButtonUp (0) && tapEnabled) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		} else {
			yield break;
		}

		if(Physics.Raycast(ray, out hitInfo)){
			
			objectTapped = hitInfo.transform.gameObject;
			
			// The circle moves under any non-neutral base tapped while nothing is selected, sized
			// from that base's scale; for a base of scale 1 it becomes 1.3 wide and 0.6 deep, and
			// its height is kept.
			if(objectTapped.tag == "Base" && selectedBase == null && ( objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured || objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy || objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander ))
			{
				print("Tapped base name: "+ objectTapped.name + " - " + Time.time);
				selectionCircle.transform.position = objectTapped.transform.position - new Vector3(0,0.05f,0.35f);
				selectionCircle.transform.localScale = new Vector3( objectTapped.transform.localScale.x* 1.3f,selectionCircle.transform.localScale.y , objectTapped.transform.localScale.z* 0.6f);
				selectionCircleTarget = objectTapped;
			}
			
			
			// Tested before the base branches; a Deactivator is not tagged Base, so none of those
			// branches runs after it.
			if(objectTapped.tag == "Deactivator") {
				deactiveSelection ();
			}
			

			//base tapped and player base selected
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase == null )
			{
				makeBaseHalfSelected();
			}
			else
			//base tapped and for a second time player base selected
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase == objectTapped )
			{
				makeBaseFullSelected();
			}
			else
			//if one player base selected and another tapped player base
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground  && selectedBase != objectTapped )
			{
				// The order goes through only when the path check returns true for the tapped and
				// the selected base; either way the selection is cleared.
				if(sceneGraph.checkPathBetweenBases(objectTapped, selectedBase) )
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					// deactiveSelection runs 0.02 seconds later, on a later frame than the one
					// where the flag is set.
					yield return new WaitForSeconds(0.02f);
					deactiveSelection();
				}
				else
				{
					print ("There is no way!");
					deactiveSelection();
				}		
			}
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{
				if(sceneGraph.checkPathBetweenBases(objectTapped,selectedBase) )
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					yield return new WaitForSeconds(0.02f);
					deactiveSelection();
				}
				else
				{
					print ("There is no way!");
					deactiveSelection();
				}		
			}
			//if one player base selected and another tapped enemy base
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{
				if(sceneGraph.checkPathBetweenBases(objectTapped,selectedBase) )
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					yield return new WaitForSeconds(0.02f);
					deactiveSelection();
				}
				else
				{
					print ("There is no way!");
					deactiveSelection();
				}		
			}
			//if one player base selected and another tapped outlander base
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{
				if(sceneGraph.checkPathBetweenBases(objectTapped,selectedBase) )
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					yield return new WaitForSeconds(0.02f);
					deactiveSelection();
				}
				else
				{
					print ("There is no way!");
					deactiveSelection();
				}		
			}
			//if one player aerial base selected and another tapped player base
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial  && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				yield return new WaitForSeconds(0.02f);
				deactiveSelection();
			}
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial  && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{				
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				yield return new WaitForSeconds(0.02f);
				deactiveSelection();
			}
			//if one player aerial base selected and another tapped enemy base
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial  && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{				
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				yield return new WaitForSeconds(0.02f);
				deactiveSelection();
			}
			else
			if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial  && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped )
			{				
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				yield return new WaitForSeconds(0.02f);
				deactiveSelection();
			}
		}
	}

	void makeBaseFullSelected()
	{
		// Runs on the second tap: it sets isDoubleSelected and level 2, and refreshes the unit
		// count and neighbour highlight as the first tap did.
		objectTapped.GetComponent<baseManager>().isDoubleSelected = true;
		objectTapped.GetComponent<baseManager>().getTotalSelectedUnits();
		sceneGraph.highlightNeighbours(objectTapped);
		selectedBase = objectTapped;
		selectionLevel = 2;
	}

	void makeBaseHalfSelected()
	{
		objectTapped.GetComponent<baseManager>().isHalfSelected = true;
		objectTapped.GetComponent<baseManager>().getTotalSelectedUnits();
		sceneGraph.highlightNeighbours(objectTapped);
		selectedBase = objectTapped;
		selectionLevel = 1;
	}

	public void deactiveSelection()
	{   
		// Resets all three flags on every base collected in Awake, whichever one was selected.
		for(int i=0;i<baseObjects.Length;i++) {
			baseObjects[i].GetComponent<baseManager>().isHalfSelected = false;
			baseObjects[i].GetComponent<baseManager>().isDoubleSelected = false;
			baseObjects[i].GetComponent<baseManager>().isHighlighted = false;
		}
		selectedBase = null;
		selectionLevel = 0;
		// Moves the circle back to a fixed point instead of hiding it.
		selectionCircle.transform.position = new Vector3(-12,0.19f,10);
		selectionCircleTarget = null;
		print ("Deselected all bases !");
	}

	private void playSFX(AudioClip _sfx)
	{
		// Swaps in the clip but calls Play only when the source is idle.
		GetComponent<AudioSource> ().clip = _sfx;
		if(!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource> ().Play ();
		}
	}
}
