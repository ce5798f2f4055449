/*
 * Runs most checks on both actions2 and actionsDelayed through dynamic calls, against a scene of
 * three animated objects held in controller.objects and a controller whose own object also has an
 * Animator. The builder runs on every load, so a reload replaces items and made with fresh
 * objects. Checks advance time only through frames and read activeSelf, Animator states and the
 * captured log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class actionsTests : play {
	/// <summary>
	/// Reassigned by the builder on each load, so after reloadScene they name the rebuilt objects,
	/// not the ones captured before.
	/// </summary>
	GameObject[] items;
	dynamic made;

	/// <summary>
	/// A scene with a controller of the given type over three animated objects, after its Start.
	/// </summary>
	dynamic controller(Type type, bool restore = false) {
		scene("chapter", () => {
			items = new GameObject[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
			foreach (GameObject item in items)
				item.AddComponent<Animator>();
			GameObject owner = new GameObject("controller");
			owner.AddComponent<Animator>();
			// The type is known only at run time, so AddComponent is made generic by reflection;
			// dynamic then reaches the members both controller types share.
			made = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(owner, null);
			made.objects = items;
			made.sounds = new AudioClip[] { new AudioClip { name = "one" }, new AudioClip { name = "two" } };
			made.restoreSceneFunction = restore;
			// The 1 at index 1 holds back the second object, which the actionsDelayed check relies
			// on.
			if (type == typeof(actionsDelayed))
				made.delay = new float[] { 0, 1, 0, 0 };
		});
		frames(1);
		return made;
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void switches_the_numbered_object_or_itself(Type type) {
		dynamic actions = controller(type);
		// Deactivate 2 turns b off, toggle 2 turns it back on, toggle 1 turns a off, activate 1
		// turns it back on, and 0 aims at the controller's own object.
		actions.deactivateObject(2);
		Assert.False(items[1].activeSelf);
		actions.toggleObject(2);
		actions.toggleObject(1);
		Assert.True(items[1].activeSelf);
		Assert.False(items[0].activeSelf);
		actions.activateObject(1);
		Assert.True(items[0].activeSelf);
		actions.deactivateObject(0);
		Assert.False(actions.gameObject.activeSelf);
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void loads_the_named_scene_behind_the_indicator_and_reloads_the_current_one(Type type) {
		dynamic actions = controller(type);
		GameObject first = items[0];
		actions.reloadScene();
		Assert.NotSame(first, items[0]);
		GameObject indicator = new GameObject("loading");
		indicator.SetActive(false);
		// Set after the reload so the indicator belongs to the current scene; the load is expected
		// to show it at once and change scene within two frames, leaving no controller behind.
		made.loadingIndicator = indicator;
		Engine.AddScene("next", () => new GameObject("next"));
		made.loadScene("next");
		Assert.True(indicator.activeSelf);
		frames(2);
		Assert.Equal("next", Application.loadedLevelName);
		Assert.Null(GameObject.FindObjectOfType(type));
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void hands_the_address_and_the_movie_on(Type type) {
		dynamic actions = controller(type);
		actions.UrlWebAddress = "https://books.example/";
		actions.MoviePath = "intro.mp4";
		actions.openURL();
		actions.exitVideoOnTouch = true;
		actions.playFullScreenVideo();
		// With exitVideoOnTouch true the movie is expected with CancelOnInput, with false with
		// Full; orientation must stay LandscapeLeft through 10 frames and be Portrait by 12.
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		actions.exitVideoOnTouch = false;
		actions.playFullScreenVideo();
		frames(10);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		frames(2);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.Contains("OpenURL: https://books.example/", log.ToString());
		Assert.Contains("PlayFullScreenMovie: intro.mp4 CancelOnInput", log.ToString());
		Assert.Contains("PlayFullScreenMovie: intro.mp4 Full", log.ToString());
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void plays_and_stops_numbered_sounds_and_stops_every_source(Type type) {
		dynamic actions = controller(type);
		AudioSource radio = new GameObject("radio").AddComponent<AudioSource>();
		radio.Play();
		actions.playSound(1);
		actions.playSound(2);
		actions.stopSound(1);
		// The array is taken before stopAllSounds, so the last check also covers radio, which no
		// controller call started.
		AudioSource[] sources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
		Assert.Equal(new[] { "two" }, sources.Where(source => source.isPlaying && source != radio).Select(source => source.clip.name));
		actions.stopAllSounds();
		Assert.DoesNotContain(sources, source => source.isPlaying);
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void restores_the_snapshot(Type type) {
		dynamic actions = controller(type, restore: true);
		items[0].transform.position = new Vector3(1, 2, 3);
		actions.scenePhoto();
		items[0].transform.position = new Vector3(4, 5, 6);
		items[1].transform.rotation = new Quaternion(0, 1, 0, 0);
		items[2].transform.localScale = new Vector3(2, 2, 2);
		items[2].SetActive(false);
		actions.restoreScene();
		Assert.Equal(new Vector3(1, 2, 3), items[0].transform.position);
		Assert.Equal(new Quaternion(0, 0, 0, 1), items[1].transform.rotation);
		Assert.Equal(new Vector3(1, 1, 1), items[2].transform.localScale);
		Assert.True(items[2].activeSelf);
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void restoreScene_without_the_function_logs_and_changes_nothing(Type type) {
		dynamic actions = controller(type);
		items[0].transform.position = new Vector3(1, 2, 3);
		actions.restoreScene();
		Assert.Equal(new Vector3(1, 2, 3), items[0].transform.position);
		Assert.Contains("Error: Books2AR managed error", log.ToString());
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void animates_the_numbered_object_then_its_follow_up(Type type) {
		dynamic actions = controller(type);
		actions.startAnimation("1.3");
		actions.startAnimation("0.4");
		actions.startAnimation("3.2.5");
		frames(1);
		// 1.3 sets object 1 to 3, 0.4 sets the controller's own Animator to 4, and 3.2.5 sets
		// object 3 to 2, with 5 expected two frames later.
		Assert.Equal(new[] { 3, 0, 2, 4 }, new[] { state(items[0]), state(items[1]), state(items[2]), state((GameObject)actions.gameObject) });
		frames(2);
		Assert.Equal(5, state(items[2]));
		actions.stopAnimation(1);
		Assert.Equal(0, state(items[0]));
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void startAnimation_rejects_a_missing_or_leading_dot_and_p_returns_to_the_previous_state(Type type) {
		dynamic actions = controller(type);
		actions.startAnimation("13");
		actions.startAnimation(".3");
		frames(1);
		// Splitting on the message gives one piece more than its count, so two rejected calls give
		// three pieces and 2.
		Assert.Equal(2, log.ToString().Split("Error: Books2ar managed error").Length - 1);
		Assert.Equal(0, state(items[0]));
		items[0].GetComponent<Animator>().SetInteger("state", 2);
		// With the state first at 2, .p is expected to go to 3 and then back to 2, the previous
		// state, rather than to 0.
		actions.startAnimation("1.3.p");
		frames(1);
		Assert.Equal(3, state(items[0]));
		frames(2);
		Assert.Equal(2, state(items[0]));
	}

	[Fact]
	public void actionsDelayed_applies_the_follow_up_after_the_delayed_state() {
		dynamic actions = controller(typeof(actionsDelayed));
		actions.startAnimation("2.3.5");
		// With a delay of 1 s and frames of 0.1 s, the state is still 0 after 0.5 s, 3 after 1.1 s
		// and 5 two frames later.
		frames(5);
		Assert.Equal(0, state(items[1]));
		frames(6);
		Assert.Equal(3, state(items[1]));
		frames(2);
		Assert.Equal(5, state(items[1]));
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void stores_fuel_as_written(Type type) {
		dynamic actions = controller(type);
		actions.Fuel = 3;
		Assert.Equal(45, actions.Fuel);
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void logs_an_object(Type type) {
		controller(type).logMessage(items[1]);
		Assert.Contains("objeto b", log.ToString());
	}
}
