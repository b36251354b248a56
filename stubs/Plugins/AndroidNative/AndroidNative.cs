// Stand-ins for the Android plugin's ads (AdMob), Play Games, immersive mode and toast, and its
// Singletone helper. Nothing is shown or signed in: each prints the call it answers.
using UnityEngine;

/// <summary>One object of T, made on first use and kept across scene loads.</summary>
public static class Singletone<T> where T : MonoBehaviour
{
	static T _instance;
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				Object.DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}

public class AndroidAdMobController : MonoBehaviour
{
	public bool IsInited;
	public string InterstisialUnitId = "";

	public void Init(string unitId)
	{
		Debug.Log("AdMob: init " + unitId);
		IsInited = true;
		InterstisialUnitId = unitId;
	}

	public void SetInterstisialsUnitID(string unitId)
	{
		Debug.Log("AdMob: interstitial unit " + unitId);
		InterstisialUnitId = unitId;
	}

	public void StartInterstitialAd() { Debug.Log("AdMob: interstitial ad " + InterstisialUnitId); }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public static class GooglePlayConnection
{
	/// <summary>Disconnected until connect is asked for.</summary>
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static void connect()
	{
		Debug.Log("Play Games: connect");
		state = GPConnectionState.STATE_CONNECTED;
	}
}

public class GooglePlayManager : MonoBehaviour
{
	public void submitScoreById(string leaderboardId, int score) { Debug.Log("Play Games: score " + score + " to " + leaderboardId); }
	public void showLeaderBoardById(string leaderboardId) { Debug.Log("Play Games: leaderboard " + leaderboardId); }
}

public class ImmersiveMode
{
	public static readonly ImmersiveMode instance = new ImmersiveMode();
	public void EnableImmersiveMode() { Debug.Log("Immersive mode enabled"); }
}

public static class AndroidToast
{
	public const int LENGTH_LONG = 1;
	public static void ShowToastNotification(string text, int duration) { Debug.Log("Toast: " + text); }
}
