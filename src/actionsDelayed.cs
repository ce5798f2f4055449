using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Same controller as actions2, except that startAnimation applies the first state after a
/// per-object delay.
/// </summary>
public class actionsDelayed : MonoBehaviour {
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
    public AudioClip[] sounds;
    /// <summary>
    /// Delays in seconds, indexed like objects. startAnimation reads delay[updatedNumber], the
    /// object's index in objects, so this array must be at least as long as the indices used.
    /// </summary>
    public float[] delay;
    public bool restoreSceneFunction;

    [Header("Full screen video")]
    public string MoviePath;
    public bool exitVideoOnTouch;

    [Header("URL")]
    public string UrlWebAddress;

    [Header("Load process")]
    public GameObject loadingIndicator;

    /// <summary>
    /// Setting 3 stores 30, and reading then returns 45.
    /// </summary>
    private int fuel;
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

    private AudioSource audio0, audio1, audio2, audio3, audio4;
    private int i;
    private int objectsCounter;
    private Dictionary<GameObject, Vector3> current_obj_trans_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, Quaternion> current_obj_rotation_value = new Dictionary<GameObject, Quaternion>();
    private Dictionary<GameObject, Vector3> current_obj_scale_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, bool> current_obj_active_value = new Dictionary<GameObject, bool>();

    /// <summary>
    /// Appends this GameObject so objSelector(0) can reach it.
    /// </summary>
    void Start()
    {
        objectsCounter = objects.Length;
        System.Array.Resize<GameObject>(ref objects, objectsCounter + 1);
        objects[objectsCounter] = gameObject;

        // Up to five sources. Source 0 gets its clip only when played.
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
	
	public void deactivateObject(int objNumber)
	{
		int numero = objSelector (objNumber);
		objects [numero].SetActive (false);
	}
	
	public void loadScene(string sceneName)
	{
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
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		StartCoroutine(PlayVideoCoroutine(MoviePath));
	}
    
	/// <summary>
	/// 1 to 5 play sounds[0] to sounds[4]. Other numbers are ignored.
	/// </summary>
	public void playSound(int soundNumber)
	{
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
	
	public void reloadScene()
    {
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Reapplies the snapshot taken in Start. The pass runs five times.
	/// </summary>
	public void restoreScene()
    {
        if (restoreSceneFunction == false)
        {
            Debug.LogError("Books2AR managed error: you must activate 'restore scene function' to be able to restore the scene");
            return;
        }
        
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
	/// The format is "object.state", optionally followed by ".next" or ".p". The first dot must
	/// exist and must not be the first character.
	/// </summary>
	public void startAnimation(string objNumberAndState)
	{
		int indexOfPoint = objNumberAndState.IndexOf (".");
        if (indexOfPoint <= 0)
        {
            Debug.LogError("Books2ar managed error: animacion: falta punto al indicar objeto - animacion");
            return;
        }

        string cad1 = objNumberAndState.Substring(0, indexOfPoint);
        string cad2 = objNumberAndState.Substring (indexOfPoint+1, objNumberAndState.Length-(cad1.Length+1));
        Debug.Log("cad1" + cad1);
        Debug.Log("cad2" + cad2);

        indexOfPoint = cad2.IndexOf(".");
        string cad3 = null;
        if (indexOfPoint > 0)
        {
            Debug.Log("tercer");
            cad3 = cad2.Substring(indexOfPoint + 1, cad2.Length - indexOfPoint - 1);
            cad2 = cad2.Substring(0, indexOfPoint);
        }

		int numObjectAnimate = int.Parse(cad1);
        
		int numeroAnim = int.Parse(cad2);
		int updatedNumber = objSelector (numObjectAnimate);

        Debug.Log("numero de objeto: " + updatedNumber.ToString());
        Debug.Log("objeto " + objects[updatedNumber].name);

        Debug.Log("objeto " + objects[updatedNumber].name);
		Animator anim = objects [updatedNumber].GetComponent<Animator> ();
        int lastState = 0;
        // Captured now, before the delayed state change overwrites it.
        if (cad3 == "p")
        {
            lastState = anim.GetInteger("state");
        }
        // The first state waits for the object's configured delay, and the follow-up state 0.2 s more.
        StartCoroutine(setAnimState( anim, numeroAnim,delay[updatedNumber]));
        if (cad3 != null)
        {
            if (cad3 == "p")
                numeroAnim = lastState;
            else
                numeroAnim = int.Parse(cad3);

            StartCoroutine(setAnimState(anim, numeroAnim, delay[updatedNumber] + 0.2f));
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

		// Stops every AudioSource in the scene.
		var audios = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audio in audios ) { 
			audio.Stop(); 
		}
	}
    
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
		if (loadingIndicator != null)
			loadingIndicator.SetActive (true);

		AsyncOperation async = Application.LoadLevelAsync(sceneName);
        yield return async;

		if (loadingIndicator != null)
			loadingIndicator.SetActive (false);
	}

	IEnumerator PlayVideoCoroutine(string videoPath){
		if(exitVideoOnTouch == true)
			Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
		else
			Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Full);
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(1);
		Screen.orientation = ScreenOrientation.Portrait;
	}

	/// <summary>
	/// 0 maps to this controller, and n maps to index n-1.
	/// </summary>
	private int objSelector(int i)
	{
		if (i == 0) {
			return objectsCounter;	
		} else {
			return i-1;
		}
	}

	/// <summary>
	/// Snapshot of every active GameObject. A later call overwrites it.
	/// </summary>
	public void scenePhoto()
	{
        Object[] objectArray = GameObject.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in objectArray)
        {
            current_obj_trans_value[obj] = obj.transform.position;
            current_obj_rotation_value[obj] = obj.transform.rotation;
            current_obj_scale_value[obj] = obj.transform.localScale;
            current_obj_active_value[obj] = obj.activeSelf;
        }
	}

	IEnumerator setAnimState(Animator anim, int state, float delay)
	{
		yield return new WaitForSeconds (delay);
		anim.SetInteger ("state", state);
    }

    IEnumerator PlayTimedAnimation(Animator anim, int state, float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        anim.SetInteger("state", state);
    }

}
