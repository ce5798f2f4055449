using System;
using UnityEngine;
using Xunit;

public class actionsTests : play {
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
			made = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(owner, null);
			made.objects = items;
			made.sounds = new AudioClip[] { new AudioClip { name = "one" }, new AudioClip { name = "two" } };
			made.restoreSceneFunction = restore;
			if (type == typeof(actionsDelayed))
				made.delay = new float[] { 0, 1, 0, 0 };
		});
		frames(1);
		return made;
	}

	[Theory, InlineData(typeof(actions2)), InlineData(typeof(actionsDelayed))]
	public void switches_the_numbered_object_or_itself(Type type) {
		dynamic actions = controller(type);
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
}
