/*
 * Chooses the next chapter scene from PlayerPrefs keys, stores the StereoMode flag as 0 or 1, and
 * loads the scene the way asyncLoader does. It waits two seconds and a frame, then holds
 * activation until minimunTime seconds have passed since Start. A jumpToBadAnswer present in a
 * bad-answer scene overrides the choice with its callingScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class asyncLoaderInterscene : MonoBehaviour {
	private string sceneName;
    public bool isBadAnswerScene;
    public bool StereoMode;
    private float elapsedTime;
	public float minimunTime = 5;
	// Use this for initialization
	void Start () 
	{
		elapsedTime = 0;
        // Index 0 is a placeholder, since the chapter loop starts at 1.
        string[] escenas = { "", "01Recibidor" , "02LlanurasDelTiempo" ,"03BosqueDeLaDuquesa","04RosaledaDeMarzo","05CiudadDeCorazones","06Palacio"};

        if (StereoMode)
        {
            PlayerPrefs.SetInt("StereoMode", 1);
        }
        else
        {
            PlayerPrefs.SetInt("StereoMode", 0);
        }

        // Loads the first chapter whose PlayerPrefs key is still 0 (absent keys read as 0). If
        // every key is nonzero, the last chapter loads.
        sceneName = escenas[6];
        for (int counter = 1; counter<7; counter ++)
        {
            if (PlayerPrefs.GetInt(escenas[counter])==0)
            {
                sceneName = escenas[counter];
                break;
            }
        }

        if (isBadAnswerScene == true)
        {
            jumpToBadAnswer destino = FindObjectOfType(typeof(jumpToBadAnswer)) as jumpToBadAnswer;
            // With no jumpToBadAnswer in the scene, the chapter chosen from PlayerPrefs is kept.
            if (destino != null)
                sceneName = destino.callingScene;

        }
		StartCoroutine("AsynchronousLoad", sceneName);
	}
	
	// Update is called once per frame
	void Update () {
		elapsedTime += Time.deltaTime;
	}

	IEnumerator AsynchronousLoad(string scene)
	{
		yield return new WaitForSeconds (2);
		yield return null;
		
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
		ao.allowSceneActivation = false;
		
		while(!ao.isDone)
		{
			// Progress stays at 0.9 while activation is held back, so this branch runs once
			// loading is otherwise done.
			if (ao.progress == 0.9f)
			{
				float delay = minimunTime - elapsedTime;
				if (delay > 0) {
					yield return new WaitForSeconds (delay);
				}
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
		ao.allowSceneActivation = true;
	}
}
