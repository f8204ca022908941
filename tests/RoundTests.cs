// A round's jobs: the host's commands in this process, then the console's lines and the objects.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Song 5 as key digits 1 to 7; each digit n sounds Notes[n - 1], so the first 5 sounds
	/// "U_048".
	/// </summary>
	static readonly int[] Song5 = { 5, 5, 6, 5, 1, 7, 5, 5, 6, 5, 2, 1, 5, 5, 5, 1, 7, 6, 4, 4, 3, 1, 2, 1 };
	static readonly string[] Notes = { "U_044", "U_045", "U_046", "U_047", "U_048", "U_049", "U_050" };

	/// <summary>
	/// The console keeps every line since the start, so the list only grows; checks compare whole
	/// prefixes or use Last and Skip.
	/// </summary>
	static string[] Sounds(StringWriter console) { return Regex.Matches(console.ToString(), "sound (\\S+)").Select(m => m.Groups[1].Value).ToArray(); }

	/// <summary>
	/// One Number clone is added for each correctly answered note.
	/// </summary>
	static int Numbers() { return Engine.ActiveObjects.Count(o => o.name == "Number(Clone)"); }

	// Song 1 starts 3, 3, 4; its round is past the fade-in and the first tip.
	static StringWriter StartSong1()
	{
		StringWriter console = Player.Start();
		Player.Do("wait 0.1;click Button1;wait 2.5");
		return console;
	}

	// Plays every note of song 5 by keyboard; returns how many sounds came before the last note.
	static int PlaySong5(StringWriter console, bool fromMenu = true)
	{
		// With fromMenu false the round is already running, as after the score panel's restart
		// button.
		if (fromMenu) Player.Do("wait 0.1;click Button5");
		Player.Do("wait 2.5");
		// All but the last note, 2.1 s apart; the last is held back so the sounds before it can be
		// counted.
		foreach (int key in Song5.Take(Song5.Length - 1)) Player.Do("key " + key + ";wait 2.1");
		// The count lets the finale's sounds be cut out with Skip(before).
		int before = Sounds(console).Length;
		Player.Do("key 1");
		return before;
	}

	static void WaitFor(Func<bool> condition)
	{
		// Polls at most 600 steps of 0.05 s, 30 s of game time, then asserts, so a condition that
		// never holds fails instead of looping on.
		for (int i = 0; i < 600 && !condition(); i++) Player.Do("wait 0.05");
		Assert.True(condition());
	}

	[Fact]
	public void RightDigitPutsANumberOnTheNextCloudAndTheTipFollows()
	{
		StringWriter console = StartSong1();
		// Before any key: U_067, then the tip for the first note 3, Notes[2] = "U_046".
		Assert.Equal(new[] { "U_067", "U_046" }, Sounds(console));
		Player.Do("key 3;wait 1.2");
		GameObject number = Engine.Find("Number(Clone)");
		Assert.Equal("NumbersOnCloud_2", number.GetComponent<exSprite>().spriteName);
		Assert.Equal(-365.2172f, number.transform.position.x, 3);
		Assert.Equal(325.1379f, number.transform.position.y, 3);
		// A right key 3 adds two more U_046 sounds on top of the opening two.
		Assert.Equal(new[] { "U_067", "U_046", "U_046", "U_046" }, Sounds(console));
		// After the second note the tip marker moves to key 4, the third note.
		Player.Do("wait 1;key 3;wait 0.5");
		// TipsPso is indexed like Notes, so key 4 is TipsPso[3].
		Assert.Equal(GlobalData.GetSingleton().TipsPso[3], Engine.Find("Tips").transform.position.x);
		Assert.Equal(2, Numbers());
	}

	[Fact]
	public void WrongDigitAddsNoNumberAndBlocksInputForAMoment()
	{
		StringWriter console = StartSong1();
		// Key 1 is wrong for the opening 3: it sounds U_044 and the key 3 right after it is
		// ignored.
		Player.Do("key 1;key 3");
		Assert.Equal(0, Numbers());
		Assert.Equal("U_044", Sounds(console).Last());
		// After 0.3 s input is taken again and the same key 3 counts.
		Player.Do("wait 0.3;key 3");
		Assert.Equal(1, Numbers());
	}

	[Fact]
	public void SixIdleSecondsReplayTheTip()
	{
		StringWriter console = StartSong1();
		// 4.4 s more leave only the opening two sounds; 1.2 s more pass the idle limit and the tip
		// U_046 sounds again.
		Player.Do("wait 4.4");
		Assert.Equal(2, Sounds(console).Length);
		Player.Do("wait 1.2");
		Assert.Equal(new[] { "U_067", "U_046", "U_046" }, Sounds(console));
	}

	[Fact]
	public void TouchingAPianoKeyPlaysItByMouseAndOnAndroid()
	{
		StringWriter console = StartSong1();
		Player.Do("click Key3");
		Assert.Equal(1, Numbers());
		// Switching to Android mid-round checks that a touch on a key answers as a mouse click
		// does.
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
		Player.Do("wait 2.1;click Key3");
		Assert.Equal(2, Numbers());
		Assert.Equal(new[] { "U_067", "U_046", "U_046", "U_046", "U_046" }, Sounds(console));
	}

	[Fact]
	public void FinaleReplaysTheNotesThenTheSongThenTheScorePanelStopsTime()
	{
		StringWriter console = Player.Start();
		int before = PlaySong5(console);
		// Time keeps running for 2.4 s after the panel appears and is stopped by 2.6 s.
		WaitFor(() => Engine.Find("com_score_main") != null);
		Player.Do("wait 2.4");
		Assert.Equal(1, Time.timeScale);
		Player.Do("wait 0.2");
		Assert.Equal(0, Time.timeScale);
		// Expected order: the last key's U_044, all 24 song notes replayed through Notes, the song
		// K016_06, then the panel's sounds.
		string[] expected = new[] { "U_044" }.Concat(Song5.Select(n => Notes[n - 1]))
			.Concat(new[] { "K016_06", "U_069", "U_069", "U_070", "U_069" }).ToArray();
		Assert.Equal(expected, Sounds(console).Skip(before));
	}

	[Fact]
	public void PauseButtonStopsTimeAndGoOnRestartAndReturnAnswer()
	{
		StringWriter console = StartSong1();
		Player.Do("key 3;wait 0.2;click commonPauseObj");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("U_074", Sounds(console).Last());
		Player.Do("click com_goon;wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Engine.Find("com_goon"));
		Player.Do("click commonPauseObj;click com_restart;wait 2.5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, GlobalData.GetSingleton().NoteAnswered);
		Assert.Equal(0, Numbers());
		Assert.Equal("U_046", Sounds(console).Last());
		Player.Do("click commonPauseObj;click com_return;wait 0.3");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PausingDuringTheSongFadesAndPausesItAndGoOnPlaysItOn()
	{
		StringWriter console = Player.Start();
		PlaySong5(console);
		// The song's source is read only once K016_06 has sounded.
		WaitFor(() => Sounds(console).Last() == "K016_06");
		AudioSource song = Engine.Find("LORVEVIK_Sound").GetComponent<AudioSource>();
		// A tenth of a second after pausing the song is still playing at a lowered volume; by 0.3
		// s it has stopped.
		Player.Do("wait 1;click commonPauseObj;wait 0.1");
		Assert.True(song.isPlaying);
		Assert.InRange(song.volume, 0.01f, 0.9f);
		Player.Do("wait 0.2");
		Assert.False(song.isPlaying);
		Player.Do("wait 3;click com_goon;wait 0.2");
		Assert.True(song.isPlaying);
		Assert.Equal(1, song.volume);
		// Going on plays the song again at full volume, which writes a second K016_06 line.
		Assert.Equal(2, Sounds(console).Count(s => s == "K016_06"));
	}

	[Fact]
	public void ScorePanelButtonsAnswerFromEightTenthsOfASecond()
	{
		StringWriter console = Player.Start();
		PlaySong5(console);
		WaitFor(() => Engine.Find("com_score_main") != null);
		// A click 0.5 s after the panel appears is ignored; the next, past 0.8 s, restarts the
		// round and clears the answered count.
		Player.Do("wait 0.5;click comScorecom_score_btn_2;wait 0.3");
		Assert.NotNull(Engine.Find("com_score_main"));
		Player.Do("click comScorecom_score_btn_2;wait 0.3");
		Assert.Null(Engine.Find("com_score_main"));
		Assert.Equal(0, GlobalData.GetSingleton().NoteAnswered);
		PlaySong5(console, false);
		WaitFor(() => Engine.Find("com_score_main") != null);
		// Button 0 leaves for level 0.
		Player.Do("wait 1;click comScorecom_score_btn_0;wait 0.3");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MoreGamesIconBobsBetweenItsBounds()
	{
		Player.Start();
		// The bounds start outside any reachable height so the first sample replaces both; 80
		// samples of 0.05 s cover 4 s of bobbing between about 240 and 260.
		float low = 1000, high = -1000;
		for (int i = 0; i < 80; i++)
		{
			Player.Do("wait 0.05");
			float y = Engine.Find("MoreGames").transform.position.y;
			low = Math.Min(low, y);
			high = Math.Max(high, y);
		}
		Assert.InRange(high, 259.5f, 260.5f);
		Assert.InRange(low, 239.5f, 240.5f);
	}
}
