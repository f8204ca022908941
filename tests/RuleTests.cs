// The rules that the jobs rest on: pause and resume, the score panel's values and layout, the
// button's click rule, fades and moves, and Escape in a round.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Screen position of an object, used to place the pointer on a button.
	/// </summary>
	static Vector3 ScreenPoint(string name) { return Camera.main.WorldToScreenPoint(Engine.Find(name).transform.position); }

	static float Alpha(string name) { return Engine.Find(name).GetComponent<exSprite>().color.a; }

	[Fact]
	public void PauseKeepsTheTimeScaleForResumeAndIgnoresASecondPause()
	{
		Player.Start();
		// A scale of 1.5 shows that resume restores the saved scale, and the second pause must not
		// overwrite it with 0.
		Time.timeScale = 1.5f;
		com_public.setGamePause();
		com_public.setGamePause();
		Assert.True(com_public.IsPause());
		Assert.Equal(0, Time.timeScale);
		com_public.setGameResume();
		Assert.False(com_public.getGameState());
		Assert.Equal(1.5f, Time.timeScale);
	}

	[Fact]
	public void ScorePanelClampsItsValuesAndLaysOutTheScoreWithoutLeadingZeros()
	{
		StringWriter console = Player.Start();
		// Out-of-range stars and word are clamped; 305 fills only the last three of five digit
		// slots, 25 units apart from x = 7.
		com_public.InitStanceScore(7, -5, 305);
		Player.Do("wait 0.1");
		com_score_main panel = Engine.Find("com_score_main").GetComponent<com_score_main>();
		exSprite[] digits = panel.scoreNNN.Select(o => o.GetComponent<exSprite>()).ToArray();
		Assert.Equal("com_score_word_3", panel.scoreWord.GetComponent<exSprite>().spriteName);
		Assert.Equal(new[] { false, false, true, true, true }, digits.Select(d => d.enabled));
		Assert.Equal(new[] { "com_score_num_3", "com_score_num_0", "com_score_num_5" }, digits.Skip(2).Select(d => d.spriteName));
		Assert.Equal(new[] { 7f, 32f, 57f }, digits.Skip(2).Select(d => d.transform.localPosition.x));
		// No star: U_070 sounds at once.
		Assert.Contains("sound U_070", console.ToString());
		Assert.DoesNotContain("sound U_069", console.ToString());

		console = Player.Start();
		// A negative word clamps to 0, and a score longer than five digits shows 9 in every slot;
		// 9 stars still give only three U_069.
		com_public.InitStanceScore(-2, 9, 123456);
		Player.Do("wait 2");
		panel = Engine.Find("com_score_main").GetComponent<com_score_main>();
		Assert.Equal("com_score_word_0", panel.scoreWord.GetComponent<exSprite>().spriteName);
		Assert.All(panel.scoreNNN, o => Assert.Equal("com_score_num_9", o.GetComponent<exSprite>().spriteName));
		Assert.Equal(3, console.ToString().Split('\n').Count(l => l == "sound U_069"));
	}

	[Fact]
	public void ButtonClicksOnlyWhenReleasedOverItselfAndShowsItsPressedSprite()
	{
		Player.Start();
		Player.Do("wait 0.1");
		exSprite quit = Engine.Find("Button7").GetComponent<exSprite>();
		// Pressing over Button7 shows its down sprite; releasing over Button6 restores the sprite
		// without a click, so no quit follows.
		Input.SetPointer(ScreenPoint("Button7"), true);
		Engine.Frame(1 / 60f);
		Assert.Equal("Button_7_down", quit.spriteName);
		Input.SetPointer(ScreenPoint("Button6"), false);
		Engine.Frame(1 / 60f);
		Assert.Equal("Button_7", quit.spriteName);
		Player.Do("wait 0.5");
		Assert.False(Engine.QuitRequested);
		Player.Do("click Button7;wait 0.5");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void FadeAndMoveReachTheirEndValuesAndANewFadeReplacesTheRunningOne()
	{
		Player.Start();
		Player.Do("wait 0.1");
		GameObject title = Engine.Find("Title");
		// Alpha goes from 1 to 0.2 in 0.5 s, so at 0.25 s it reads 1 - 0.8 × 0.5 = 0.6.
		com_fadeto.InitFadetoColor(title, 0.5f, 0.2f, -1);
		com_moveto.InitMoveTo(title, new Vector3(10, 20, 0), 0.5f);
		com_moveto.InitScaleTo(title, new Vector3(2, 2, 1), 0.5f);
		Player.Do("wait 0.25");
		Assert.Equal(0.6f, Alpha("en"), 1);
		Player.Do("wait 0.3");
		Assert.Equal(0.2f, Alpha("en"), 3);
		Assert.Equal(new Vector3(10, 20, 0), title.transform.position);
		Assert.Equal(new Vector3(2, 2, 1), title.transform.localScale);
		// A 1 s fade to 0 is cut off after 0.5 s by a fade to 1, which must end at 1, so the first
		// fade no longer runs.
		com_fadeto.InitFadetoColor(title, 1f, 0f, 1f);
		Player.Do("wait 0.5");
		com_fadeto.InitFadetoColor(title, 0.5f, 1f, -1);
		Player.Do("wait 0.6");
		Assert.Equal(1f, Alpha("en"), 3);
	}

	[Fact]
	public void EscapeOpensAndClosesThePauseViewInARound()
	{
		StringWriter console = Player.Start();
		Player.Do("wait 0.1;click Button1;wait 2.5;key esc");
		Assert.True(com_public.IsPause());
		Assert.NotNull(Engine.Find("com_goon"));
		// The pause button answers only while the game runs.
		Player.Do("click commonPauseObj");
		Assert.DoesNotContain("sound U_074", console.ToString());
		// Escape again resumes, removes the pause view and its dark cover, restores the button's
		// alpha, and keys count again.
		Player.Do("key esc;wait 0.1");
		Assert.False(com_public.IsPause());
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Engine.Find("com_goon"));
		Assert.Null(Engine.Find("com_blacks"));
		Assert.Equal(1, Alpha("commonPauseObj"));
		Player.Do("key 3");
		Assert.Equal(1, GlobalData.GetSingleton().NoteAnswered);
	}
}
