/*
 * Loads a scene asynchronously, at least two seconds after Start, and holds activation until
 * minimunTime seconds have passed since Start. The elapsed time comes from Update. A bad-answer
 * scene takes its target from a jumpToBadAnswer found in the scene and keeps the inspector name
 * when none exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class asyncLoader : MonoBehaviour {
	public string sceneName;
    public bool isBadAnswerScene;
	private float elapsedTime;
	public float minimunTime = 5;
	// Use this for initialization
	void Start () {
		elapsedTime = 0;

        if (isBadAnswerScene == true)
        {
            jumpToBadAnswer destino = FindObjectOfType(typeof(jumpToBadAnswer)) as jumpToBadAnswer;
            if (destino == null)
            {
                Debug.Log("##########no encuentra la escena");
            }
            else
            {
                sceneName = destino.callingScene;
            }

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
		// Activation is held back, so progress stops at 0.9 until it is allowed.
		ao.allowSceneActivation = false;

		while(!ao.isDone)
		{
            if (ao.progress == 0.9f)
            {
				// For example, with minimunTime 5 and loading ready at 3.1 s, the scene waits
				// another 1.9 s; when more time has already passed, it activates at once.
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
