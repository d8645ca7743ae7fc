/*
 * At startup, when any network is reachable, connects through GooglePlayConnection, passing the
 * saved PlayerGPS string only if it contains "@".
 */
using UnityEngine;

public class PlayServiceStartup : MonoBehaviour {


	void Start ()
    {
        if (Application.internetReachability!= NetworkReachability.NotReachable)
        {
            if (PlayerPrefs.HasKey("PlayerGPS") && PlayerPrefs.GetString("PlayerGPS").Contains("@"))
            {

                GooglePlayConnection.Instance.Connect(PlayerPrefs.GetString("PlayerGPS"));
            }
            else
            {
                GooglePlayConnection.Instance.Connect();
            }
        }
        
    }
	}
