/*
 * Pause overlay that copies the mouse-look sensitivity into a slider and PlayerPrefs "sens", and
 * turns button clicks into resume, replay or main-menu actions. Each click destroys the overlay.
 * The three known names also set Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {


public AudioClip click;
public Slider SensitivitySlider;

	public MouseLooking Mouse;
	void OnEnable () {
		
		 Mouse=FindObjectOfType<MouseLooking>();
		SensitivitySlider.value=Mouse.sensitivityX;
		PlayerPrefs.SetFloat("sens",SensitivitySlider.value);
	}
	
	public void setValue(float value)
	{
		Mouse.sensitivityX=value;
		Mouse.sensitivityY=value;
		
		PlayerPrefs.SetFloat("sens",value);

	}
	
	
	public void ClickButton(string name)
	{
		if(PlayerPrefs.GetString ("Sounds").Equals("True"))
		{
			GetComponent<AudioSource> ().PlayOneShot (click);
		}

		if(name.Equals("resume"))
		{
			FindObjectOfType<GamePlayController>().setPauseStatus(false);
			Time.timeScale=1f;
		}
		else if(name.Equals("replay"))
		{
			Time.timeScale=1f;
			FindObjectOfType<GamePlayController>().pauseButtonsAction("replay");
		}
		else if(name.Equals("main"))
		{
			Time.timeScale=1f;
			FindObjectOfType<GamePlayController>().pauseButtonsAction("main");
		}

	Destroy(this.gameObject);
	}
	
}
