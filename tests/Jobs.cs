/*
 * Plays the game with no window: each test restarts it through start, passes typed command lines
 * one by one to Program.run, then checks the active scene, objects found by name, lamp and tree
 * states, PlayerPrefs and the maps.txt file. The engine state, the kept singletons and the static
 * fields gameControll.this_level and tutoControll.tutMap carry over between tests, so each test
 * resets what it needs before its first command. Lamps are found by exact board position and the
 * tree as the only lightTree, so the assertions depend on each level's layout.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md, played through the player's scenes and typed commands.
public class Jobs
{
	// A new start of the game: no objects kept from an earlier one, and a fresh data folder unless it is kept.
	static void start(int buildIndex, bool keepData = false)
	{
		// A new random folder means prefs.txt and maps.txt from earlier tests are absent; keepData
		// reuses the folder so stored choices survive, as the sound test needs.
		if (!keepData) Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Objects from an earlier test are destroyed first; an instance that is null or already
		// destroyed tests false and is skipped.
		foreach (MonoBehaviour kept in new MonoBehaviour[] { valueSave.instance, SoundControll.instance })
			if (kept) Object.Destroy(kept.gameObject);
		Program.start(buildIndex);
	}

	static void level(int num)
	{
		start(0);
		// The level number is static, so it is set after the scene 0 start and before scene 2 is
		// built.
		gameControll.this_level = num;
		Program.start(2);
	}

	static void run(params string[] lines)
	{
		foreach (string line in lines) Program.run(line);
	}

	/// <summary>
	/// Gives null when no object has the name, which the checks for hidden buttons rely on.
	/// </summary>
	static GameObject find(string name) { return Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject; }
	static int scene { get { return SceneManager.GetActiveScene().buildIndex; } }
	/// <summary>
	/// Exact Vector3 equality; Single throws unless exactly one lamp stands there.
	/// </summary>
	static lighter lampAt(float x, float z) { return Object.FindObjectsOfType<lighter>().Single(l => l.transform.position == new Vector3(x, 0, z)); }
	static bool treeLit { get { return Object.FindObjectsOfType<lightTree>().Single().lighting; } }
	static string maps { get { return Path.Combine(Application.persistentDataPath, "maps.txt"); } }

	[Fact]
	public void sound_choices_are_stored_and_read_back_at_the_next_start()
	{
		start(0);
		run("press music", "press sound");
		start(0, keepData: true);
		Assert.True(valueSave.instance.musicOff && valueSave.instance.effectOff);
		Assert.True(SoundControll.instance.musicOff && SoundControll.instance.effectOff);
		run("press music");
		Assert.Equal(0, PlayerPrefs.GetInt(prefKey.musicOff));
		run("press tutorial", "wait 0.1");
		Assert.Equal(3, scene);
	}

	[Fact]
	public void level_select_opens_the_passed_levels_and_the_next_one_only()
	{
		start(0);
		// With setPref(1), button 4 leaves the scene at 1 and the third list entry shows the next
		// sprite, while button 3 opens level 2: buttons count from 1, levels from 0.
		valueSave.instance.setPref(1);
		run("press play", "wait 0.1", "press 4", "wait 0.1");
		Assert.Equal(1, scene);
		Assert.Equal("next", find("list").transform.GetChild(2).GetComponent<Image>().sprite.name);
		run("press back", "wait 0.1", "press play", "wait 0.1", "press 3", "wait 0.1");
		Assert.Equal(2, scene);
		Assert.Equal(2, gameControll.this_level);
	}

	[Fact]
	public void a_level_is_played_from_the_start_lamp_to_the_tree_saved_and_followed_by_the_next()
	{
		level(0);
		run("wait 1.1");
		lighter blocker = lampAt(-2, 1);
		// The beam stops at the first lamp, which passes it on away from the tree.
		Assert.True(blocker.lighting);
		Assert.False(treeLit);
		run("click -2 1", "press remove", "wait 0.1");
		// A destroyed object tests false through the engine's bool conversion.
		Assert.False(blocker);
		Assert.True(treeLit);
		Assert.Equal(0, PlayerPrefs.GetInt(prefKey.level));
		run("wait 5", "press btnEnd", "wait 0.1");
		Assert.Equal(1, gameControll.this_level);
		// The next level must have its red lamp at (-2, 0), the one the red lamp test uses.
		Assert.Equal(lighterType.red, lampAt(-2, 0).this_type);
	}

	[Fact]
	public void a_red_lamp_turns_90_and_its_buttons_hide_after_10_seconds()
	{
		level(1);
		lighter red = lampAt(-2, 0);
		// 9.5 seconds and then 0.6 more put the two checks on either side of the 10 second limit.
		run("wait 1.1", "click -2 0", "wait 9.5");
		Assert.NotNull(find("remove"));
		Assert.NotNull(find("rotate"));
		run("wait 0.6");
		Assert.Null(find("remove"));
		Assert.Null(find("rotate"));
		run("click -2 0");
		for (int i = 0; i < 3 && !treeLit; i++)
		{
			float before = red.transform.eulerAngles.y;
			run("press rotate", "wait 0.1");
			// The turn is taken modulo 360, so going from 270 to 0 still counts: (0 - 270 + 360) %
			// 360 = 90.
			Assert.Equal(90, (red.transform.eulerAngles.y - before + 360) % 360, 1);
		}
		Assert.True(treeLit);
	}

	[Fact]
	public void a_green_lamp_passes_the_beam_on_and_offers_no_buttons()
	{
		level(2);
		lighter yellow = lampAt(1, 1);
		// Start the yellow lamp turned away from the tree.
		if (yellow.transform.eulerAngles.y < 1 || yellow.transform.eulerAngles.y > 359) yellow.transform.Rotate(0, 180, 0);
		run("wait 1.1", "click -2 1");
		Assert.True(yellow.lighting);
		Assert.Null(find("remove"));
		run("click 1 1", "press rotate", "wait 0.1");
		Assert.True(treeLit);
	}

	[Fact]
	public void the_tutorial_hints_lead_through_map_0_and_its_end_button_to_map_1()
	{
		tutoControll.tutMap = 0;
		start(3);
		Assert.NotNull(find("hint6"));
		run("press begin");
		Assert.NotNull(find("hint5"));
		run("wait 1", "click -2 1");
		Assert.NotNull(find("hint0"));
		run("press remove", "wait 5");
		Assert.True(treeLit);
		run("press btnEnd", "wait 0.1");
		Assert.NotNull(find("map1"));
		Assert.NotNull(find("hint3"));
	}

	[Fact]
	public void the_editor_saves_a_layout_in_the_format_that_createBg_reads()
	{
		start(4);
		run("press tree", "click 0 0", "press normal", "click 0 3", "press save");
		// One line per save; each piece ends with a comma, the tree first.
		Assert.Equal(new[] { "12_12_0_0_0,12_9_1_0_0," }, File.ReadAllLines(maps));
		// Turn the lamp and save again, then delete the tree: the third save writes nothing.
		run("axis Horizontal 90", "axis Horizontal 0", "press save", "click 0 0", "press delete", "press save");
		string[] lines = File.ReadAllLines(maps);
		Assert.Equal(2, lines.Length);
		Assert.StartsWith("12_12_0_0_0,", lines[1]);
		// After the Horizontal axis turns the lamp, its fourth field holds the angle 90.
		string[] lamp = lines[1].Split(',')[1].Split('_');
		Assert.Equal(5, lamp.Length);
		Assert.Equal(90, float.Parse(lamp[3]), 2);
	}

	[Fact]
	public void the_editor_cannot_save_without_a_tree_and_a_lamp()
	{
		start(4);
		// The top six rows take no piece.
		run("press normal", "click 0 7", "press tree", "click 0 0", "press save");
		// The piece clicked into a top row is not placed, so the save finds no lamp and no file is
		// written.
		Assert.False(File.Exists(maps));
	}

	[Fact]
	public void a_scene_load_shows_the_overlay_and_an_interstitial()
	{
		start(0);
		TextWriter console = Console.Out, output = new StringWriter();
		Console.SetOut(output);
		run("press play");
		// Restored before the asserts so later output reaches the real console again.
		Console.SetOut(console);
		Assert.Contains("interstitial opened", output.ToString());
		// Right after the press the overlay reads 90% and the scene is still 0; one more wait
		// lands in scene 1 and removes the overlay.
		Assert.Equal("90%", find("percent").GetComponent<Text>().text);
		run("wait 0.1");
		Assert.Equal(1, scene);
		Assert.Null(find("overlay"));
		run("press back", "wait 0.1");
		Assert.Equal(0, scene);
	}
}
