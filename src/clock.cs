/*
 * Shows a timer counting from initialValue to finalValue in either direction, formatted with the
 * chosen number of decimals. While it runs, objectToActive is hidden and a looping-start sound
 * plays. At the end the final sound plays and the object is shown again. StartClock on a running
 * clock stops it, PauseClock toggles a pause, and disabling the component clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class clock : MonoBehaviour {
	public Text textObject;
	public float initialValue;
	public float finalValue;
	public GameObject objectToActive;
	public AudioClip whileSound;
	public AudioClip finalSound;
	public bool StartOnEnable;
	[Range(0, 3)]
	public int decimals;
	private bool running;
	private bool paused;
	private float timer;
	private bool ascendent;
	AudioSource audio1;
	
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		running = false;
		if (StartOnEnable == true) {
			StartClock();
		}
	}

	void OnDisable(){
		textObject.text = string.Empty;
		running = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (running == false)
        {
            return;
        }
		if (paused == true)
        {
			return;
		}
		Debug.Log("runningf");
		// The direction is chosen in StartClock; overshooting the final value clamps it and stops
		// the clock.
		if (ascendent == true) {
			timer += Time.deltaTime;
			if (timer > finalValue) {
				timer = finalValue;
				StopClock ();
			}
		} else {
			timer -= Time.deltaTime;
			if (timer < finalValue) {
				timer = finalValue;
				StopClock ();
			}
		}
		// "F" plus decimals gives, for example, "F2", so 3.14159 shows as 3.14.
		textObject.text = timer.ToString("F"+decimals);

	}

	public void StartClock(){
		if (running == true) {
			StopClock ();
			return;
		}

		if (objectToActive) {
			objectToActive.SetActive (false);
		}
		running = true;
		paused = false;
		timer = initialValue;
		// One AudioSource, added on the first start or stop.
		if (audio1 == null)
			audio1 = gameObject.AddComponent<AudioSource>();
		audio1.clip=whileSound;
        audio1.Play();
        // Equal initial and final values count upward and stop on the next frame.
        if (initialValue > finalValue)
        {
            ascendent = false;
        }
        else
        {
            ascendent = true;
        }
    }

	public void StopClock(){
		running = false;
		if (audio1 == null)
			audio1 = gameObject.AddComponent<AudioSource>();
        audio1.Stop();
        audio1.clip = finalSound;
		audio1.Play();

        if (objectToActive)
        {
			objectToActive.SetActive(true);
		}
	}


	public void PauseClock(){
		if (paused == true) {
			paused = false;
		} else {
			paused = true;
		}
	}
}
