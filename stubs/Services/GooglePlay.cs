// Stand-in for Google Play sign-in and leaderboards of Stan's Android Native plug-in: no network,
// no Google screens. Online, Connect signs in the account given, else the phone's own (PhoneAccount,
// set by the host; none: SIGN_IN_REQUIRED); offline it fails with NETWORK_ERROR. Callbacks are
// synchronous. Leaderboards keep each board's best score; ShowLeaderBoardsUI prints them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS, NETWORK_ERROR, SIGN_IN_REQUIRED }

public class GooglePlayConnectionResult {

	public GP_ConnectionResultCode code { get; private set; }

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }

	internal GooglePlayConnectionResult(GP_ConnectionResultCode code) {
		this.code = code;
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {

	public static string PhoneAccount;	// the phone's own account, set by the host (null: none)

	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GPConnectionState state;

	public static GPConnectionState State { get { return state; } }

	public void Connect() { Connect(null); }

	public void Connect(string account) {
		if (state == GPConnectionState.STATE_CONNECTED)
			return;
		if (string.IsNullOrEmpty(account))
			account = PhoneAccount;
		GP_ConnectionResultCode code = GP_ConnectionResultCode.SUCCESS;
		if (Application.internetReachability == NetworkReachability.NotReachable)
			code = GP_ConnectionResultCode.NETWORK_ERROR;
		else if (string.IsNullOrEmpty(account))
			code = GP_ConnectionResultCode.SIGN_IN_REQUIRED;
		bool ok = code == GP_ConnectionResultCode.SUCCESS;
		if (ok)
			SA_Singleton<GooglePlayManager>.Instance.SignIn(account);
		Debug.Log("Google Play: sign-in " + (ok ? account : "failed, " + code));
		if (ActionConnectionResultReceived != null)
			ActionConnectionResultReceived(new GooglePlayConnectionResult(code));
		state = ok ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
		Action after = ok ? ActionPlayerConnected : ActionPlayerDisconnected;
		if (after != null)
			after();
	}
}

public class GooglePlayerTemplate {

	public string name { get; private set; }
	public Texture2D icon { get; private set; }

	internal GooglePlayerTemplate(string name, Texture2D icon) {
		this.name = name;
		this.icon = icon;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {

	public string currentAccount { get; private set; }
	public GooglePlayerTemplate player { get; private set; }

	Dictionary<string, long> boards = new Dictionary<string, long>();

	internal void SignIn(string account) {
		currentAccount = account;
		int at = account.IndexOf('@');
		string name = at < 0 ? account : account.Substring(0, at);
		player = new GooglePlayerTemplate(name, new Texture2D(96, 96) { name = name + "'s icon" });	// blank art
	}

	public void SubmitScore(string leaderboardName, long score) {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			Debug.Log("Google Play: not signed in, score not sent");
			return;
		}
		long best;
		if (!boards.TryGetValue(leaderboardName, out best) || score > best)
			boards[leaderboardName] = score;
	}

	/// <summary>
	/// Prints each board's kept score to the log, where the plug-in opens Google Play's leaderboard
	/// screen.
	/// </summary>
	public void ShowLeaderBoardsUI() {
		string text = "Google Play leaderboards:";
		foreach (KeyValuePair<string, long> board in boards)
			text += " " + board.Key + " = " + board.Value + ";";
		Debug.Log(text);
	}
}
