/*
 * Keeps a profile widget in step with the Google Play connection and sends its button either to
 * connecting or to the leaderboards. Event handlers are added in OnEnable and removed in
 * OnDisable. Start applies the current state once, so the widget is correct even if no event
 * fires. The actionType string is the shared state: the handlers set it, Update sets it again
 * every frame, and actionOfProfile branches on it. The stored player score is submitted when the
 * player connects and again right before the leaderboard UI opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour {


	private string actionType = "connect";
	public Image UserIcon;
	public Text UserName;
	public Texture2D defaultTexture;
	/// <summary>
	/// Leaderboard id used by both score submissions in this class.
	/// </summary>
	private const string LEADERBOARD_NAME = "leaderboard_leaderboard_of_jungle_deer_hunt_2016";

	public GameController GC;
	
	void OnEnable() {
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;

		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}

	void Start()
	{
		GC=FindObjectOfType<GameController>();
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
		else {
			OnPlayerDisconnected();
		}

	}
	
	void OnDisable() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	/// <summary>
	/// Polling replaces whatever the handlers set, so a state change that raises no event still
	/// switches the button's action by the next frame.
	/// </summary>
	void Update(){
	     if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                actionType = "profile";
            }
            else
            {
                actionType = "connect";
            }
    }
	public void showLeaderBoardsUI(){
		SA_Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt ("player_score"));
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
	}
	void OnPlayerDisconnected() {
		UserName.text = "Player Disconnected";
		UserIcon.material.mainTexture = defaultTexture;
		actionType = "connect";
		Debug.Log ("Connection Failed");
	}
	private Texture2D texture;
	
	void OnPlayerConnected() {
					actionType = "profile";
					// Saves the account so a later connect request can reuse it, but
					// actionOfProfile reuses only a value that contains "@".
					PlayerPrefs.SetString("PlayerGPS", SA_Singleton<GooglePlayManager>.Instance.currentAccount);
					UserName.text = SA_Singleton<GooglePlayManager>.Instance.player.name;

		
		if ( SA_Singleton<GooglePlayManager>.instance.player.icon != null ) {
			texture = SA_Singleton<GooglePlayManager>.Instance.player.icon;
			UserIcon.overrideSprite = Sprite.Create(texture,
			                                        new Rect(0,0, texture.width, texture.height), new Vector2(0.5f,0.5f),100
			                                        );
			UserIcon.material.mainTexture = SA_Singleton<GooglePlayManager>.Instance.player.icon;
		}
		SA_Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt ("player_score"));
		Debug.Log ("Connection Succeeded");
	}
	
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
		}
		else {
			Debug.Log("Connection failed with code: " + result.code.ToString());
			// GC is the GameController found in Start. Its popup prefab is instantiated and
			// parented under that object without keeping world position.
			GameObject popup=Instantiate(GC.popup);
			popup.GetComponent<PopUp>().setPopUp("Login Failed","Internet Connection Failed to Login","OK","ok");
			popup.transform.SetParent(GC.gameObject.transform,false);
			
		}
	}
	
	public void actionOfProfile(){
		if(actionType.Equals("profile"))
		{
			showLeaderBoardsUI();
		}
		else if(actionType.Equals("connect"))
		{
			UserName.text="Connecting...";
			if(PlayerPrefs.HasKey("PlayerGPS") && PlayerPrefs.GetString("PlayerGPS").Contains("@"))
			{
			SA_Singleton<GooglePlayConnection>.Instance.Connect(PlayerPrefs.GetString("PlayerGPS"));
			}
			else{
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}
		}
		print(actionType);	
	}
}
