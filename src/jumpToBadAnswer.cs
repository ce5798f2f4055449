using UnityEngine;

public class jumpToBadAnswer : MonoBehaviour {
	public string callingScene;
	public string badAnswerScene;

	/// <summary>
	/// Called by a bad-answer button. This object survives the load so that the bad-answer scene's
	/// loader can send the player back to callingScene. Only the newest jumper is kept.
	/// </summary>
	public void jump () {
		foreach (jumpToBadAnswer older in FindObjectsOfType(typeof(jumpToBadAnswer))) {
			if (older != this)
				Destroy (older.gameObject);
		}
		callingScene = Application.loadedLevelName;
		DontDestroyOnLoad (gameObject);
		Application.LoadLevel (badAnswerScene);
	}
}
