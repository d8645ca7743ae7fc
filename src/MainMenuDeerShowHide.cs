/*
 * Hides the deer at once by disabling its skinned mesh renderer, and ShowDeer enables it again 0.3
 * seconds later. Both steps are skipped if no renderer was found among the children.
 */
using UnityEngine;
using System.Collections;

public class MainMenuDeerShowHide : MonoBehaviour {

	public SkinnedMeshRenderer DeerObjSkin;
	// Use this for initialization
	void Start () {
	
		if(GetComponentInChildren<SkinnedMeshRenderer>())
		{
			DeerObjSkin=GetComponentInChildren<SkinnedMeshRenderer>();
		}
	}
	
	public void HideDeer () {
	
		if(DeerObjSkin!=null)
		{
			DeerObjSkin.enabled=false;
		}


	}
	public void ShowDeer () {
		StartCoroutine(displayWait());
	}
	IEnumerator displayWait()
	{
		yield return new WaitForSeconds (0.3f);
		if(DeerObjSkin!=null)
		{
			DeerObjSkin.enabled=true;
		}
	}
}
