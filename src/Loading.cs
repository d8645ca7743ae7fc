/*
 * Shows scene-loading progress on a fill bar after levelName starts an asynchronous load, and
 * disables any model camera found on start. Past half progress it shows one interstitial ad. It
 * destroys its own object when loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
public Image bar;


	private AsyncOperation loadOperation;
	public GameObject DeerModelCam;
	public Camera ModelCamera;
	private bool isAdd=false;
	void Start () {

		if(GameObject.FindWithTag("CameraAnimal"))
		{
			DeerModelCam=GameObject.FindWithTag("CameraAnimal");
			ModelCamera=DeerModelCam.GetComponent<Camera>();
			ModelCamera.enabled=false;

		}

		
	}

	public void levelName(string level)
	{
		loadOperation=Application.LoadLevelAsync(level);
	
	}
	void Update () {
	
		bar.fillAmount = loadOperation.progress;
		if(loadOperation.progress > 0.5f && !isAdd)
		{
			isAdd=true;
			AllAds adObj=FindObjectOfType<AllAds>();
			adObj.ShowInterstitialAd();
		}
		if(loadOperation.isDone)
		{
			Destroy(this.gameObject);
		}
	}
}
