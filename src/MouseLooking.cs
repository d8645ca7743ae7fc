/*
 * Turns this object's local rotation from touch drags on the left 80% of the screen, with
 * horizontal drag as yaw and vertical drag as pitch. Each axis is clamped, and a decaying stun
 * offset is added to pitch. Sensitivity comes from the "sens" preference, which Awake defaults to
 * 0.4 before Start reads it.
 */
using UnityEngine;

public class MouseLooking : MonoBehaviour
{
	//sensitivity variables
	public float sensitivityX = 1f;

	public float sensitivityY = 1f;
	//axis cutoffs
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	//axis values
	float rotationX = 0F;
	float rotationY = 0F;

	float rotationXtemp = 0F;
	float rotationYtemp = 0F;
	
	//rotation values
	Quaternion originalRotation;

	//external stun factors
	float stunY = 0F;
	public float delayMouse = 1f;

	//gui texture and controller position
	Vector2 controllerPositionTemp;
	Vector2 controllerPositionNext;
	public Texture2D tex;
	Rect bounds;
	int width;
	//read sensitivity here
	void Awake(){
		bounds=new Rect(0,0,(Screen.width/6),Screen.height);
		//Setting default sensitivity
		if(!PlayerPrefs.HasKey("sens"))
		{
			PlayerPrefs.SetFloat("sens",0.4f);
		}

		Debug.Log("Mouse looking called");

	}
GamePlayController gpc;
	void Start()
	{
		//standard attachment for rotations
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		
		originalRotation = transform.localRotation;
		print("Sensy"+PlayerPrefs.GetFloat("sens"));
		sensitivityX=PlayerPrefs.GetFloat("sens");
		sensitivityY=PlayerPrefs.GetFloat("sens");

		gpc=FindObjectOfType<GamePlayController>();
	}

	void Update()
	{
	// Vertical sensitivity always mirrors horizontal, overriding any separate Y value.
	sensitivityY=sensitivityX;
		
		//stun reduction algorithm
		stunY += ((0 - stunY) / 20F);
		
		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).position.x < Screen.width*0.8f) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
				
					// Y is flipped so positions measure from the top of the screen.
					controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
					controllerPositionTemp = controllerPositionNext;
				
				} else {
				
					controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
					
					
					//find input delta
					Vector2 theChange = (controllerPositionNext - controllerPositionTemp);
					
					//update axes with deltas
					rotationX = rotationXtemp + (theChange.x * sensitivityX * Time.deltaTime);
					rotationY = rotationYtemp - (theChange.y * sensitivityY * Time.deltaTime);

					// The reference moves halfway to the finger each frame, so a 100 px jump held
					// still yields deltas of 100, 50, 25 and so on.
					controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
				}
				// Only the first touch in the region steers; later touches are ignored.
				break;
			}
		}

		// A full turn resets yaw to zero, which points the same way.
		if(rotationX>=360f)
		{
			rotationX=0f;
			rotationXtemp=0f;
		}
		if(rotationX<=-360f)
		{
			rotationX=0f;
			rotationXtemp=0f;
		}
		//clip values on axes
		rotationX = ClampAngle(rotationX, minimumX, maximumX);
		rotationY = ClampAngle(rotationY, minimumY, maximumY);
		
		//make quaternions of axis changes
		Quaternion xRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		Quaternion yRotation = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);
		
		//apply changes
		transform.localRotation = originalRotation * xRotation * yRotation;
		
		// These become the base that the next frame's drag delta adds to.
		rotationXtemp = rotationX;
		rotationYtemp = rotationY;
	}
	
	//external stun function
	void Stun(float val)
	{
		stunY = val;
	}
	
	//clip function
	static float ClampAngle(float angle, float min, float max)
	{
		// Wraps by at most one turn before clamping to the limits.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		
		return Mathf.Clamp(angle, min, max);
	}
}
