/*
 * Checks analytics, animate, billboard, clock and conditionalAction one at a time, each in a scene
 * built through scene and stepped through frames. The clock checks show each frame adds 0.1 s: two
 * frames read 0.20. Results come from the log, Animator states, transforms, clock text and
 * activeSelf.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class behaviourTests : play {
	[Fact]
	public void analytics_sends_the_time_on_every_enable() {
		GameObject sender = null;
		scene("chapter", () => {
			sender = new GameObject("analytics");
			sender.AddComponent<analytics>().eventName = "opened";
		});
		frames(5);
		sender.SetActive(false);
		sender.SetActive(true);
		// The first event comes when the scene finishes building, at time 0; the second comes on
		// the re-enable after five frames and carries Time.time. Removing \r lets \n match on any
		// line ending.
		Assert.Contains("CustomEvent: opened TimeFromStart=0\n", log.ToString().Replace("\r", ""));
		Assert.Contains("CustomEvent: opened TimeFromStart=" + Time.time + "\n", log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void animate_sets_the_state_on_every_enable() {
		GameObject door = null, trigger = null;
		scene("chapter", () => {
			door = new GameObject("door");
			door.AddComponent<Animator>();
			trigger = new GameObject("trigger");
			animate opening = trigger.AddComponent<animate>();
			opening.TargetObject = door;
			opening.state = 2;
		});
		// No frame has run: the state comes from OnEnable, which Engine sends once the scene
		// stands, after the fields above are set.
		Assert.Equal(2, state(door));
		door.GetComponent<Animator>().SetInteger("state", 0);
		trigger.SetActive(false);
		trigger.SetActive(true);
		Assert.Equal(2, state(door));
	}

	[Theory, InlineData(true, 1800), InlineData(false, 10)]
	public void billboard_looks_at_the_camera_point(bool invertZaxis, float z) {
		Transform board = null;
		scene("chapter", () => {
			new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, 10);
			board = new GameObject("billboard").AddComponent<billboard>().transform;
			board.gameObject.GetComponent<billboard>().invertZaxis = invertZaxis;
		});
		frames(1);
		Vector3 forward = board.rotation * new Vector3(0, 0, 1);
		// The expected forward is (0, 90, z) normalized: for z 10 the length is about 90.55,
		// giving about (0, 0.994, 0.110); for z 1800 about 1802.25, giving about (0, 0.050,
		// 0.999).
		float length = (float)System.Math.Sqrt(90 * 90 + z * z);
		Assert.Equal(0, forward.x, 4);
		Assert.Equal(90 / length, forward.y, 4);
		Assert.Equal(z / length, forward.z, 4);
	}

	clock timer;

	void clockScene(float initialValue, float finalValue) {
		scene("chapter", () => {
			timer = new GameObject("clock").AddComponent<clock>();
			timer.textObject = new GameObject("text").AddComponent<Text>();
			timer.initialValue = initialValue;
			timer.finalValue = finalValue;
			timer.decimals = 2;
			timer.whileSound = new AudioClip { name = "tick" };
			timer.finalSound = new AudioClip { name = "ring" };
			timer.objectToActive = new GameObject("time up");
		});
	}

	[Fact]
	public void clock_counts_down_to_the_final_value() {
		clockScene(1, 0);
		timer.StartClock();
		AudioSource sound = timer.gameObject.GetComponent<AudioSource>();
		Assert.False(timer.objectToActive.activeSelf);
		Assert.True(sound.isPlaying && sound.clip.name == "tick");
		frames(3);
		// Checked against 1 − Time.time, so the clock is taken to start at time 0; 13 frames, 1.3
		// s, pass 1 s, and the text stops at 0.00 with the ring clip on the same source.
		Assert.Equal((1 - Time.time).ToString("F2"), timer.textObject.text);
		frames(10);
		Assert.Equal("0.00", timer.textObject.text);
		Assert.True(sound.isPlaying && sound.clip.name == "ring");
		Assert.True(timer.objectToActive.activeSelf);
	}

	[Fact]
	public void clock_counts_up_pauses_stops_on_a_second_start_and_clears_when_disabled() {
		clockScene(0, 5);
		timer.StartClock();
		frames(2);
		timer.PauseClock();
		frames(5);
		// Two running frames give 0.20, held while paused; the second PauseClock resumes for one
		// frame, 0.30, and a second StartClock stops the clock and activates objectToActive.
		Assert.Equal("0.20", timer.textObject.text);
		timer.PauseClock();
		frames(1);
		Assert.Equal("0.30", timer.textObject.text);
		timer.StartClock();
		frames(3);
		Assert.Equal("0.30", timer.textObject.text);
		Assert.True(timer.objectToActive.activeSelf);
		timer.gameObject.SetActive(false);
		Assert.Equal("", timer.textObject.text);
	}

	GameObject[] watched;
	GameObject target;
	conditionalAction watcher;

	void conditionScene(conditionalAction.Options option, conditionalAction.KindOfEvents kind, conditionalAction.Actions action) {
		scene("chapter", () => {
			watched = new GameObject[] { new GameObject("a"), new GameObject("b") };
			// b starts inactive, so with AND and onActivation the condition is false at first,
			// while with OR and OnDeactivation it is already met on the first frame.
			watched[1].SetActive(false);
			target = new GameObject("target");
			target.AddComponent<Animator>();
			target.AddComponent<Rigidbody>();
			watcher = new GameObject("watcher").AddComponent<conditionalAction>();
			watcher.conditionObjects = watched;
			watcher.booleanOption = option;
			watcher.triggerEvent = kind;
			watcher.action = action;
			watcher.target = target;
			watcher.sound = new AudioClip { name = "done" };
		});
		frames(1);
	}

	[Fact]
	public void conditional_action_runs_when_all_objects_are_active() {
		conditionScene(conditionalAction.Options.AND, conditionalAction.KindOfEvents.onActivation, conditionalAction.Actions.Deactivate);
		Assert.True(target.activeSelf);
		watched[1].SetActive(true);
		frames(1);
		Assert.False(target.activeSelf);
		Assert.True(watcher.gameObject.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void conditional_action_fires_once_and_rearms_when_the_condition_breaks_or_on_enable() {
		conditionScene(conditionalAction.Options.OR, conditionalAction.KindOfEvents.OnDeactivation, conditionalAction.Actions.Deactivate);
		Assert.False(target.activeSelf);
		target.SetActive(true);
		// The action has fired once, so turning target back on is not undone until the watcher is
		// re-enabled or the condition breaks and comes back.
		frames(1);
		Assert.True(target.activeSelf);
		watcher.gameObject.SetActive(false);
		watcher.gameObject.SetActive(true);
		frames(1);
		Assert.False(target.activeSelf);
		target.SetActive(true);
		watched[1].SetActive(true);
		frames(1);
		Assert.True(target.activeSelf);
		watched[0].SetActive(false);
		frames(1);
		Assert.False(target.activeSelf);
	}

	[Fact]
	public void conditional_action_animates_back_to_zero_pushes_and_destroys() {
		conditionScene(conditionalAction.Options.AND, conditionalAction.KindOfEvents.OnDeactivation, conditionalAction.Actions.Animate);
		watcher.AnimState = 3;
		watcher.ReturnToZeroState = true;
		watched[0].SetActive(false);
		frames(1);
		Assert.Equal(3, state(target));
		frames(3);
		Assert.Equal(0, state(target));
		watcher.action = conditionalAction.Actions.ApplyForce;
		watcher.forceVector = new Vector3(0, 50, 0);
		watcher.gameObject.SetActive(false);
		watcher.gameObject.SetActive(true);
		frames(1);
		// Rigidbody.AddForce here adds force times 0.02 to velocity, so (0, 50, 0) gives (0, 1,
		// 0).
		Assert.Equal(new Vector3(0, 1, 0), target.GetComponent<Rigidbody>().velocity);
		watcher.action = conditionalAction.Actions.Destroy;
		watcher.gameObject.SetActive(false);
		watcher.gameObject.SetActive(true);
		frames(1);
		// Destroy takes effect at the frame's end, after which the implicit bool of target is
		// false.
		Assert.False(target);
	}
}
