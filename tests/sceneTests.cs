/*
 * Checks how the loaders move between scenes: the interscene loader, the loading screen's minimum
 * wait, and the return from the bad-answer scene. The constructor registers six chapter scenes,
 * each holding a jumper aimed at "bad", plus an interscene loader with stereo mode on. Each test
 * loads levels, runs frames of 0.1 seconds each, and asserts on the loaded level name, PlayerPrefs
 * or the captured console output.
 */
using UnityEngine;
using Xunit;

public class sceneTests : play {
	string[] chapters = { "01Recibidor", "02LlanurasDelTiempo", "03BosqueDeLaDuquesa", "04RosaledaDeMarzo", "05CiudadDeCorazones", "06Palacio" };

	public sceneTests() {
		foreach (string chapter in chapters)
			Engine.AddScene(chapter, () => new GameObject("jumper").AddComponent<jumpToBadAnswer>().badAnswerScene = "bad");
		Engine.AddScene("interscene", () => new GameObject("loader").AddComponent<asyncLoaderInterscene>().StereoMode = true);
	}

	/// <summary>
	/// Takes the last element of the array of jumpers returned and calls its jump.
	/// </summary>
	void badAnswer() {
		((jumpToBadAnswer)GameObject.FindObjectsOfType(typeof(jumpToBadAnswer))[^1]).jump();
	}

	[Fact]
	public void interscene_loader_stores_stereo_mode_and_loads_the_first_unfinished_chapter() {
		actions2 actions = null;
		scene("menu", () => {
			actions = new GameObject("controller").AddComponent<actions2>();
			actions.objects = new GameObject[0];
			actions.sounds = new AudioClip[0];
		});
		actions.ActiveAll();
		Application.LoadLevel("interscene");
		// 52 frames of 0.1 seconds is 5.2 seconds of game time, enough for the loader to finish.
		frames(52);
		Assert.Equal("06Palacio", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("StereoMode"));
		PlayerPrefs.SetInt("06Palacio", 1);
		Application.LoadLevel("interscene");
		frames(52);
		Assert.Equal("06Palacio", Application.loadedLevelName);
		actions.resetGame();
		Application.LoadLevel("interscene");
		frames(52);
		Assert.Equal("01Recibidor", Application.loadedLevelName);
	}

	[Fact]
	public void loading_screen_waits_for_its_minimum_time() {
		scene("loading", () => new GameObject("loader").AddComponent<asyncLoader>().sceneName = "02LlanurasDelTiempo");
		// After 48 frames, or 4.8 seconds, the level must not have changed yet. After 4 more
		// frames, at 5.2 seconds, it must have, so the minimum wait falls between the two.
		frames(48);
		Assert.Equal("loading", Application.loadedLevelName);
		frames(4);
		Assert.Equal("02LlanurasDelTiempo", Application.loadedLevelName);
	}

	[Fact]
	public void a_bad_answer_goes_to_the_bad_answer_scene_and_back_to_the_newest_chapter() {
		Engine.AddScene("bad", () => {
			asyncLoader loader = new GameObject("loader").AddComponent<asyncLoader>();
			loader.isBadAnswerScene = true;
			loader.minimunTime = 3;
		});
		foreach (string chapter in new[] { "01Recibidor", "02LlanurasDelTiempo" }) {
			Application.LoadLevel(chapter);
			badAnswer();
			Assert.Equal("bad", Application.loadedLevelName);
			// 32 frames is 3.2 seconds, just past the 3-second minimum set above.
			frames(32);
			Assert.Equal(chapter, Application.loadedLevelName);
		}
	}

	[Fact]
	public void interscene_loader_goes_back_after_a_bad_answer_and_asyncLoader_without_a_jumper_loads_its_own_scene() {
		Engine.AddScene("bad", () => new GameObject("loader").AddComponent<asyncLoaderInterscene>().isBadAnswerScene = true);
		Application.LoadLevel("03BosqueDeLaDuquesa");
		badAnswer();
		frames(52);
		Assert.Equal("03BosqueDeLaDuquesa", Application.loadedLevelName);
		// The reset clears every registered scene, so there is no jumper now and the loader must
		// fall back to its own sceneName.
		Engine.Reset();
		Engine.AddScene("05CiudadDeCorazones", () => { });
		scene("bad", () => {
			asyncLoader loader = new GameObject("loader").AddComponent<asyncLoader>();
			loader.isBadAnswerScene = true;
			loader.sceneName = "05CiudadDeCorazones";
		});
		frames(52);
		Assert.Contains("no encuentra la escena", log.ToString());
		Assert.Equal("05CiudadDeCorazones", Application.loadedLevelName);
	}
}
