/*
 * Each frame, checks whether the condition objects are active or inactive as selected, combining
 * them with AND or OR. The action runs once when the condition becomes true and runs again only
 * after the condition has turned false in between, or after the component is re-enabled. The
 * action activates, deactivates, destroys, animates or pushes the target, or this object when no
 * target is set, and plays the optional sound.
 */
using UnityEngine;
using System.Collections;

public class conditionalAction : MonoBehaviour {
	public enum KindOfEvents{
		onActivation,
		OnDeactivation
	};
	public enum Options{
		AND,
		OR
	};

	public enum Actions{
		Activate,
		Deactivate,
		Destroy,
		Animate,
        ApplyForce,
        OnlySound
	};
	public GameObject[] conditionObjects;
	public KindOfEvents triggerEvent;
	public Options booleanOption;
	public GameObject target;
	public Actions action;
    public AudioClip sound;
    AudioSource audio1;
    public int AnimState;
	public bool ReturnToZeroState;
    public Vector3 forceVector;

    private bool flag;
    private bool runned;

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable()
    {
        runned = false;
    }
	
	// Update is called once per frame
	void Update () 
	{
		// flag marks the opposite case for AND and a match for OR.
		flag = false;
		if (booleanOption == Options.AND) {
			foreach(GameObject conditionObject  in conditionObjects)
			{
				switch(triggerEvent)
				{
				case KindOfEvents.onActivation:
					if(conditionObject.activeSelf == false){
						// Under AND, any object not in the wanted state blocks the action; with an
						// empty list, the action runs.
						flag = true;
					}
					break;
				case KindOfEvents.OnDeactivation:
					if(conditionObject.activeSelf == true){
						flag = true;
					}
					break;
				}
			}
			if(flag == false)
			{
                if (runned == false)
                {
                    runAction();   
                }
			}
            else
            {
                // Clearing runned lets the action fire again the next time the condition holds.
                runned = false;
            }
		} else {
			foreach(GameObject conditionObject  in conditionObjects)
			{
				switch(triggerEvent)
				{
				case KindOfEvents.onActivation:
					// Under OR, a single matching object is enough; with an empty list, the action
					// never runs.
					if(conditionObject.activeSelf == true){
						flag = true;
					}
					break;
				case KindOfEvents.OnDeactivation:
					if(conditionObject.activeSelf == false){
						flag = true;
					}
					break;
				}
			}
			if(flag == true){
                if (runned == false)
                {
                    runAction();
                    
                }
			}
            else
            {
                runned = false;
            }
		}
	}

	void runAction()
	{
        // Set first so later frames skip the action while the condition stays true.
        runned = true;
		GameObject targetObject;
		
		if (target == null) {
			targetObject = gameObject;
		} else {
			targetObject = target;
		}
		switch (action) {
		case Actions.Activate:
			targetObject.SetActive (true);
			break;
		case Actions.Deactivate:
			targetObject.SetActive (false);
			break;
		case Actions.ApplyForce:
			Rigidbody rb = targetObject.GetComponent<Rigidbody>();
        	// The target needs a Rigidbody; the force is applied once, as a single ForceMode.Force
        	// push.
        	rb.AddForce(this.forceVector, ForceMode.Force);
			break;
		case Actions.Destroy:
			// When no target is set, this destroys the object that holds this component.
			Destroy(targetObject);
			break;
		case Actions.Animate:
			Animator anim = targetObject.GetComponent<Animator>();
			anim.SetInteger("state",AnimState);
			if(ReturnToZeroState == true)
            {
                StartCoroutine(setAnimState(anim, 0));

            }
            break;
            case Actions.OnlySound:
                break;
		}
        // The sound plays after every action type, from one AudioSource added the first time.
        if (sound)
        {
            if (audio1 == null)
                audio1 = gameObject.AddComponent<AudioSource>();
            audio1.clip = sound;
            audio1.Play();
        }
    }

    /// <summary>
    /// After 0.2 seconds, returns the Animator's "state" integer to 0.
    /// </summary>
    IEnumerator setAnimState(Animator anim, int state)
    {
        yield return new WaitForSeconds(0.2f);
        anim.SetInteger("state", 0);
    }
}
