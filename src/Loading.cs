using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
public Image bar;


	private AsyncOperation a;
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
		a=Application.LoadLevelAsync(level);
	
	}
	void Update () {
	
		bar.fillAmount = a.progress;
		if(a.progress > 0.5f && !isAdd)
		{
			isAdd=true;
			AllAds adObj=FindObjectOfType<AllAds>();
			adObj.ShowInterstitialAd();
		}
		if(a.isDone)
		{
			Destroy(this.gameObject);
		}
	}
}
