using UnityEngine;

/// <summary>
/// Holds static progress values that last across scenes, since its object survives scene loads.
/// </summary>
public class DataSaving : MonoBehaviour {

	public static int ModeSelectorIndex;
	public static int LevelBtnIndex;
	public static int forestLevelData;
	public static int amazonLevelData;
	public static int snowLevelData;
	public static bool[] isLockUnlock;
	public static int getGunData;
	
	public static int highScore;
	public static int currentScore;
	
	public static float xp_Points;
	public static bool isFreeKills;
	public static int freeKillsMissionActive;
	public static int  gunIndex;
	private static DataSaving kept;
	// Use this for initialization
	void Awake () {
		
		// Every Awake clears the session score and the selection indices, including when a scene
		// brings a second copy.
		currentScore = 0;
		DataSaving.LevelBtnIndex = 0;
		DataSaving.ModeSelectorIndex = 0; // 0 for normal modeller 1 for practice mode 
		getGunData = PlayerPrefs.GetInt("Gun");
		
		// Only the first copy lives on; one that a later load of the menu brings goes again.
		if (kept != null && kept != this) {
			Destroy(gameObject);
			return;
		}
		kept = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
