// The menu's jobs, each through the console host in a process of its own.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashShowsOnFirstStartFadesFromHalfASecondAndHides()
	{
		string output = Player.Run("wait 0.25;look;wait 0.5;look;wait 0.35;look;click Button1;wait 1;click Button0;wait 1;look");
		// The four looks fall at 0.25 s, 0.75 s and 1.1 s, then after going through Button1 and
		// back through Button0; only the first two see the splash, first opaque, then at half
		// alpha.
		string[] splash = output.Split('\n').Where(l => l.StartsWith("look SplashSprite")).ToArray();
		Assert.Equal(new[] { "look SplashSprite Splash (0, 0, -10) 1", "look SplashSprite Splash (0, 0, -10) 0.5" }, splash);
		// Button1 shows in all four looks: under the splash and again after the return.
		Assert.Equal(4, Regex.Matches(output, "look Button1 ").Count);
	}

	[Fact]
	public void LanguageShowsOnlyTheTitleOfTheSystemLanguage()
	{
		string spanish = Player.Run("wait 0.1;look", null, "LANG=es_ES.UTF-8");
		Assert.Contains("look es Title_es", spanish);
		Assert.DoesNotContain("look en ", spanish);
		string english = Player.Run("wait 0.1;look", null, "LANG=en_US.UTF-8");
		Assert.Contains("look en Title_en", english);
		Assert.DoesNotContain("look es ", english);
	}

	[Fact]
	public void SongButtonOpensTheRoundBackButtonReturnsAndQuitButtonQuitsAfterAPause()
	{
		string output = Player.Run("wait 0.1;click Button3;wait 2.5;click Button0;wait 0.5;look;click Button7;wait 0.25;look;wait 0.1;look");
		string[] sounds = Regex.Matches(output, "sound (\\S+)").Select(m => m.Groups[1].Value).ToArray();
		// Song 3 starts on key 5, so its first tip is U_048.
		Assert.Equal(new[] { "U_067", "U_048", "U_074" }, sounds);
		// Button7 still shows 0.25 s after the quit click but is gone 0.1 s later, so the quit
		// lands between 0.25 s and 0.35 s after the click.
		Assert.Equal(2, Regex.Matches(output, "look Button7 ").Count);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		// There is no look line at all because the host ends at the escape key, before it reads
		// the look.
		Assert.DoesNotContain("look ", Player.Run("wait 0.5;key esc;look"));
	}
}
