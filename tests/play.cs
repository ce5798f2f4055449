using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and reads what the scripts and the stand-in print.
/// </summary>
public class play : IDisposable {
	protected StringWriter log = new StringWriter();
	TextWriter console = Console.Out;

	public play() {
		Engine.Reset();
		Console.SetOut(log);
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected void scene(string name, Action build) {
		Engine.AddScene(name, build);
		Application.LoadLevel(name);
	}

	protected void frames(int count) {
		for (int frame = 0; frame < count; frame++)
			Engine.Frame(0.1f);
	}

	protected int state(GameObject animated) {
		return animated.GetComponent<Animator>().GetInteger("state");
	}
}
