// Public calls that no file here makes: the Android bridges, the version label, level scenes and
// the return level.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PublicCallTests
{
	/// <summary>
	/// Player.Start runs first and the platform is set afterwards, so the new platform governs only
	/// the frames and calls that follow this start, and the returned writer gathers that start's
	/// console lines.
	/// </summary>
	static StringWriter StartOn(string platform)
	{
		StringWriter console = Player.Start();
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		return console;
	}

	[Fact]
	public void RegisterCheckRestartsTheServiceOnAndroidOnly()
	{
		StringWriter console = StartOn("WindowsPlayer");
		// On a desktop platform a tenth of a second of frames must write no line beginning "java
		// ".
		Player.Do("wait 0.1");
		Assert.DoesNotContain("java ", console.ToString());
		// A fresh start gives a fresh console, so the Windows run's lines cannot satisfy the
		// Android check.
		console = StartOn("Android");
		Player.Do("wait 0.1");
		Assert.Contains("java com.talrito.registerlib.Pelrolia_ServiceConnect.ConnectionFromService(com.unity3d.player.UnityPlayer.currentActivity)", console.ToString());
	}

	[Fact]
	public void MarketOpensWithTheAppIdOnAndroidOnly()
	{
		StringWriter console = StartOn("WindowsPlayer");
		AndroidPlatform.OpenMarketForAppId("com.example.piano", "1.0");
		Assert.DoesNotContain("java ", console.ToString());
		console = StartOn("Android");
		AndroidPlatform.OpenMarketForAppId("com.example.piano", "1.0");
		// Splitting into lines makes each check match a whole line, so the three Java steps (the
		// string, the view action, the activity start) must each appear as its own line.
		string[] lines = console.ToString().Split('\n');
		Assert.Contains("java new java.lang.String(market://details?id=com.example.piano)", lines);
		Assert.Contains("java android.content.Intent.ACTION_VIEW", lines);
		Assert.Contains("java com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", lines);
	}

	[Fact]
	public void ZenrenoIsAskedOfJavaOnAndroidOnly()
	{
		StringWriter console = StartOn("WindowsPlayer");
		// Off Android the check answers false without any Java call; on Android only that the call
		// is made is checked, not its answer.
		Assert.False(ZenrenoUtils.isInstallationZenreno());
		Assert.DoesNotContain("java ", console.ToString());
		console = StartOn("Android");
		ZenrenoUtils.isInstallationZenreno();
		Assert.Contains("java com.talrito.iwawautils.ZenrenoUtils.isInstallationZenreno(com.unity3d.player.UnityPlayer.currentActivity)", console.ToString());
	}

	[Fact]
	public void VersionLabelShowsOnceHoweverOftenInitIsCalled()
	{
		StringWriter console = Player.Start();
		// Calling Init twice must still leave one label line and one active object named Version
		// after 0.2 s.
		VersionControl.Init();
		VersionControl.Init();
		Player.Do("wait 0.2");
		Assert.Single(console.ToString().Split('\n'), l => l == "label 1.0(1301010000)");
		Assert.Single(Engine.ActiveObjects, o => o.name == "Version");
	}

	[Fact]
	public void DirectorKeepsOneLevelSceneAtATime()
	{
		Player.Start();
		Player.Do("wait 0.1");
		Director director = Engine.Find("Director").GetComponent<Director>();
		// Two bare objects stand in as the level scenes; loading one instantiates it, which is why
		// the lookups use the "(Clone)" names.
		director.GameScene = new[] { new GameObject("SceneA"), new GameObject("SceneB") };
		director.LoadGameScene(0);
		Player.Do("wait 0.1");
		Assert.NotNull(Engine.Find("SceneA(Clone)"));
		director.LoadGameScene(1);
		Player.Do("wait 0.1");
		// Loading index 1 must remove the clone of scene 0, so only one level clone exists at a
		// time.
		Assert.Null(Engine.Find("SceneA(Clone)"));
		Assert.NotNull(Engine.Find("SceneB(Clone)"));
	}

	[Fact]
	public void PauseViewAndScorePanelReturnToTheLevelSet()
	{
		Player.Start();
		// The return level is set through a static call; the finally puts back 0, the level that
		// RoundTests expects com_return and score button 0 to load.
		com_public.setGameReturnLevel(1);
		try
		{
			// Open a round with Button1, wait out its 2.5 s start, then pause and press
			// com_return, which must load level 1 and close the pause view.
			Player.Do("wait 0.1;click Button1;wait 2.5;click commonPauseObj;click com_return;wait 0.3");
			Assert.Equal(1, Application.loadedLevel);
			Assert.Null(Engine.Find("com_goon"));
			Player.Do("wait 2.5");
			// Opening the panel directly with zeros; the 1 s wait passes the 0.8 s before its
			// buttons answer, so button 0 leads to the return level.
			com_public.InitStanceScore(0, 0, 0);
			Player.Do("wait 1;click comScorecom_score_btn_0;wait 0.3");
			Assert.Equal(1, Application.loadedLevel);
			Assert.Null(Engine.Find("com_score_main"));
		}
		finally
		{
			com_public.setGameReturnLevel(0);
		}
	}
}
