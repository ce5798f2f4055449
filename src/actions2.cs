/*
 * Runs button actions on numbered scene objects and up to five sounds, where objSelector maps 0 to
 * this component's own object and n to objects[n-1]. Start adds the own object to the end of
 * objects and creates the audio sources. When restoreSceneFunction is set, Start also records the
 * transform and active state of every active object in four dictionaries, which restoreScene
 * writes back later. Animation, scene-load and movie actions run directly or through short
 * coroutines. Start must run before any numbered action, because the extra slot and the audio
 * sources are created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class actions2 : MonoBehaviour {
	/*
	 * This script serves as an action controller for the different buttons. It also stores the actual value of the transform of the objects in the scene.
	 * this allows a function to restore the scene's initial photo when the button is pressed.
	 * 
	 * Comments on.
	 * Debug_log_on.
	 * 
	 * 
	 * Actions availables
	 * --Send Action--
	 * activateObject: activate an object. This could be the controller object.
	 * deactivateObject: deactivates an object.
	 * loadScene: loads a level of the project.
	 * playFullScreenVideo plays a video in fullscreen mode.
	 * playSound: plays a sound of the array.
	 * reloadScene: recharges the actual scene.
	 * restoreScene: restores all the objects of the scene to theirs initial values.
	 * scenePhoto: This serves as a way to update the screenPhoto inside the game.
	 * startAnimation: puts an animation in a state.
	 * stopAnimation: puts an object's animation on 0 state.
	 * stopAllSounds: stops all playing sounds.
	 * stopSounds: stops especifics sounds.
	 * toggleObject: if the object is off, activate. else, deactivate.
	 * openURL: opens a website
	 * 
	 * Properties: This corresponds to a specific variable to query and set. it should be "send message", with one of the options.
     * Fuel: Fuel energy usen when launch the cohete ship of chapter 3       
	 * */
    public GameObject[] objects;
    /// <summary>
    /// Only the first five clips are used; playSound and stopSound address them as 1 to 5.
    /// </summary>
    public AudioClip[] sounds;
    /// <summary>
    /// When true, Start takes the scene snapshot; when false, restoreScene logs an error and does
    /// nothing.
    /// </summary>
    public bool restoreSceneFunction;

    [Header("Full screen video")]
    public string MoviePath;
    public bool exitVideoOnTouch;

    [Header("URL")]
    public string UrlWebAddress;

    [Header("Load process")]
    public GameObject loadingIndicator;

    private int fuel;
    /// <summary>
    /// The setter stores ten times the value and the getter adds 15, so setting 2 stores 20 and
    /// reading back gives 35.
    /// </summary>
    public int Fuel
    {
        get
        {
            return fuel + 15;
        }

        set
        {
            fuel = value * 10;
        }
    }

    /// <summary>
    /// One AudioSource per clip, created in Start only when sounds holds that many clips; audio0
    /// receives its clip when it is played, the others in Start.
    /// </summary>
    private AudioSource audio0, audio1, audio2, audio3, audio4;
    private int i;
    /// <summary>
    /// The length of objects before Start grows it, which is also the index of the appended own
    /// object.
    /// </summary>
    private int objectsCounter;
    /// <summary>
    /// Snapshot tables keyed by GameObject, filled by scenePhoto and read by restoreScene.
    /// </summary>
    private Dictionary<GameObject, Vector3> current_obj_trans_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, Quaternion> current_obj_rotation_value = new Dictionary<GameObject, Quaternion>();
    private Dictionary<GameObject, Vector3> current_obj_scale_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, bool> current_obj_active_value = new Dictionary<GameObject, bool>();

    void Start()
    {
        // With 3 inspector entries, objectsCounter becomes 3, the array grows to 4 and objects[3]
        // holds this object, which is what number 0 reaches.
        objectsCounter = objects.Length;
        System.Array.Resize<GameObject>(ref objects, objectsCounter + 1);
        objects[objectsCounter] = gameObject;

        if (sounds.Length>0)
        {
            audio0 = gameObject.AddComponent<AudioSource>();
        }
        if (sounds.Length >1)
        {
            audio1 = gameObject.AddComponent<AudioSource>();
            audio1.clip = sounds[1];
        }
        if (sounds.Length > 2)
        {
            audio2 = gameObject.AddComponent<AudioSource>();
            audio2.clip = sounds[2];
        }
        if (sounds.Length > 3)
        {
            audio3 = gameObject.AddComponent<AudioSource>();
            audio3.clip = sounds[3];
        }
        if (sounds.Length > 4)
        {
            audio4 = gameObject.AddComponent<AudioSource>();
            audio4.clip = sounds[4];
        }

        // The snapshot is taken at Start, so restoreScene returns the scene to how it was when
        // this component started, unless scenePhoto is called again.
        if (restoreSceneFunction == true)
        {
            scenePhoto();
        }
    }
    
    /*
     *
     *                                                 --SEND ACTIONS-- 
     * 
     * */
	public void activateObject(int objNumber)
	{
		int numero = objSelector(objNumber);
		objects[numero].SetActive(true);
	}

    /// <summary>
    /// Sets five chapter keys to 1; asyncLoaderInterscene loads the first chapter whose key is
    /// still 0.
    /// </summary>
    public void ActiveAll()
    {
        PlayerPrefs.SetInt("01Recibidor", 1);
        PlayerPrefs.SetInt("02LlanurasDelTiempo", 1);
        PlayerPrefs.SetInt("03BosqueDeLaDuquesa", 1);
        PlayerPrefs.SetInt("04RosaledaDeMarzo", 1);
        PlayerPrefs.SetInt("05CiudadDeCorazones", 1);
    }

    public void deactivateObject(int objNumber)
	{
		int numero = objSelector (objNumber);
		objects [numero].SetActive (false);
	}
	
	public void loadScene(string sceneName)
	{
		// The coroutine is started by name with one argument, so StopCoroutine("asyncLoad") can
		// cancel it.
		StartCoroutine ("asyncLoad", sceneName);
	}
	
	public void logMessage(GameObject objeto)
    {
		Debug.Log ("objeto " + objeto.name);
    }

	public void openURL()
    {
		Application.OpenURL(UrlWebAddress);
	}

	public void playFullScreenVideo() 
	{
		// The screen is forced to landscape before playback; PlayVideoCoroutine turns it back to
		// portrait afterwards.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		StartCoroutine(PlayVideoCoroutine(MoviePath));
	}
    
	public void playSound(int soundNumber)
	{
		// Numbers are 1-based: 1 plays sounds[0] through audio0, 5 plays sounds[4] through audio4,
		// and any other value does nothing.
		switch(soundNumber)
		{
		case 1:
			audio0.clip=sounds[0];
			audio0.Play();
			break;
			
		case 2: 
			audio1.Play();
			break;

		case 3:
			audio2.Play ();
			break;

		case 4:
			audio3.Play();
			break;
		
		case 5:
			audio4.Play();
			break;
		}
	}
	
	public void resetGame()
    {
		// Removes every PlayerPrefs key, chapter keys included, so asyncLoaderInterscene falls
		// back to the first chapter.
		PlayerPrefs.DeleteAll();
	}
	
	public void reloadScene()
    {
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void restoreScene()
    {
        if (restoreSceneFunction == false)
        {
            Debug.LogError("Books2AR managed error: you must activate 'restore scene function' to be able to restore the scene");
            return;
        }
        
        // The whole restore pass runs five times; each pass sets world position, world rotation,
        // local scale and then the active flag.
        for (int counter=1;counter<=5;counter++)
        {
            foreach(KeyValuePair<GameObject, Vector3> entry in current_obj_trans_value)
            {
                entry.Key.transform.position = entry.Value;
            }

            foreach (KeyValuePair<GameObject, Quaternion> entry in current_obj_rotation_value)
            {
                entry.Key.transform.rotation = entry.Value;
            }

            foreach (KeyValuePair<GameObject, Vector3> entry in current_obj_scale_value)
            {
                entry.Key.transform.localScale = entry.Value;
            }

            foreach (KeyValuePair<GameObject, bool> entry in current_obj_active_value)
            {
                entry.Key.SetActive(entry.Value);
            }

        }
	}

	/// <summary>
	/// Expects "object.state", "object.state.next" or "object.state.p". For example, "2.3.p" sets
	/// objects[1] to state 3 and, 0.2 s later, back to the state it had before. "0.4.1" sets this
	/// object to 4 and then to 1.
	/// </summary>
	public void startAnimation(string objNumberAndState)
	{
        Debug.Log("aa " + objNumberAndState);
		int indexOfPoint = objNumberAndState.IndexOf (".");
        // A result of 0 or less rejects both a missing dot and a leading dot.
        if (indexOfPoint <= 0)
        {
            Debug.LogError("Books2ar managed error: animacion: falta punto al indicar objeto - animacion");
            return;
        }

        string cad1 = objNumberAndState.Substring(0, indexOfPoint);
        // The length is everything after the first dot.
        string cad2 = objNumberAndState.Substring (indexOfPoint+1, objNumberAndState.Length-(cad1.Length+1));
        Debug.Log("cad1" + cad1);
        Debug.Log("cad2" + cad2);

        indexOfPoint = cad2.IndexOf(".");
        string cad3 = null;
        // A third part is taken only when the middle part has at least one character before its
        // dot.
        if (indexOfPoint > 0)
        {
            Debug.Log("tercer");
            cad3 = cad2.Substring(indexOfPoint + 1, cad2.Length - indexOfPoint - 1);
            cad2 = cad2.Substring(0, indexOfPoint);
        }

		// int.Parse throws a FormatException when the object or state part is not numeric.
		int numObjectAnimate = int.Parse(cad1);
        
		int numeroAnim = int.Parse(cad2);
		int updatedNumber = objSelector (numObjectAnimate);

        Debug.Log("numero de objeto: " + updatedNumber.ToString());
        Debug.Log("objeto " + objects[updatedNumber].name);

        Debug.Log("objeto " + objects[updatedNumber].name);
		Animator anim = objects [updatedNumber].GetComponent<Animator> ();
        int lastState = 0;
        // "p" captures the current state before it is overwritten, so the follow-up can return to
        // it.
        if (cad3 == "p")
        {
            lastState = anim.GetInteger("state");
        }
        anim.SetInteger("state", numeroAnim);
        
        if (cad3 != null)
        {
            if (cad3 == "p")
                numeroAnim = lastState;
            else
                numeroAnim = int.Parse(cad3);

            // The second state is applied 0.2 s later by setAnimState.
            StartCoroutine(setAnimState(anim, numeroAnim));

        }
    }
	public void stopAnimation(int objNumber)
	{
		int objNumberAnimate = objSelector (objNumber);
		Animator anim = objects [objNumberAnimate].GetComponent<Animator> ();
		anim.SetInteger ("state", 0);
	}
	public void stopAllSounds()
	{

		// Stops every active AudioSource in the scene, not only the ones this component created.
		var audios = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audio in audios ) { 
			audio.Stop(); 
		}
	}
    
	/// <summary>
	/// Uses the same 1-to-5 numbering as playSound; other values do nothing.
	/// </summary>
	public void stopSound(int soundNumber)
	{
		switch(soundNumber)
		{
		case 1:
			audio0.Stop();
			break;
			
		case 2: 
			audio1.Stop();
			break;
			
		case 3:
			audio2.Stop ();
			break;
			
		case 4:
			audio3.Stop();
			break;

		case 5:
			audio4.Stop();
			break;
		}
	}

	public void toggleObject(int objNumber)
	{
		int numero = objSelector (objNumber);
		// activeSelf reads the object's own flag, ignoring whether its parents are active.
		if (objects [numero].activeSelf == true) {
			objects [numero].SetActive (false);
		} else {
			objects [numero].SetActive (true);
		} 
	}
	
	void OnMouseDown()
	{
		Debug.Log ("on mouse down event");
	}
	
	IEnumerator asyncLoad(string sceneName)
	{
		// The optional indicator is shown while the load runs and hidden once the operation
		// completes.
		if (loadingIndicator != null)
			loadingIndicator.SetActive (true);

		AsyncOperation async = Application.LoadLevelAsync(sceneName);
        // Yielding the AsyncOperation resumes the coroutine only when loading has finished.
        yield return async;

		if (loadingIndicator != null)
			loadingIndicator.SetActive (false);
	}

	IEnumerator PlayVideoCoroutine(string videoPath){
		// CancelOnInput lets a touch end the movie; Full shows the full playback controls.
		if(exitVideoOnTouch == true)
			Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
		else
			Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Full);
		// After playback the coroutine waits for the end of a frame plus one second, then restores
		// portrait orientation.
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(1);
		Screen.orientation = ScreenOrientation.Portrait;
	}

	/// <summary>
	/// For example, with objectsCounter 3, 0 returns 3 (this object) and 2 returns 1.
	/// </summary>
	private int objSelector(int i)
	{
		if (i == 0) {
			return objectsCounter;	
		} else {
			return i-1;
		}
	}

	public void scenePhoto()
	{
        // FindObjectsOfType returns only active objects, so objects that are inactive at the time
        // are not recorded; the dictionary indexer overwrites earlier entries, so calling this
        // again refreshes the snapshot.
        Object[] objectArray = GameObject.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in objectArray)
        {
            current_obj_trans_value[obj] = obj.transform.position;
            current_obj_rotation_value[obj] = obj.transform.rotation;
            current_obj_scale_value[obj] = obj.transform.localScale;
            current_obj_active_value[obj] = obj.activeSelf;
        }
	}

	/// <summary>
	/// Waits 0.2 s, then sets the Animator's "state" integer.
	/// </summary>
	IEnumerator setAnimState(Animator anim, int state)
	{
		yield return new WaitForSeconds (0.2f);
		anim.SetInteger ("state", state);
    }

    /// <summary>
    /// Waits tiempo seconds, then sets the Animator's "state" integer.
    /// </summary>
    IEnumerator PlayTimedAnimation(Animator anim, int state, float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        anim.SetInteger("state", state);
    }

}
