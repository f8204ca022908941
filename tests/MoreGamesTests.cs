// More games: the catalogue and its icons from the promotion stand-in, through the menu scene.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

public class MoreGamesTests
{
	static readonly JsonData Catalogue = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promotion", "moregame.json")));

	/// <summary>
	/// Gives the value of key for each app in the list's apps array, in catalogue order.
	/// </summary>
	static string[] Urls(string list, string key)
	{
		JsonData apps = Catalogue[list]["apps"];
		return Enumerable.Range(0, apps.Count).Select(i => apps[i][key].ToString()).ToArray();
	}

	// Baby2Cache's file name for a URL: the MD5 hex of the URL, then .png.
	static string CachedFile(string dataPath, string url)
	{
		return Path.Combine(dataPath, "image", Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant() + ".png");
	}

	static Baby2Cache CompleteCache()
	{
		Baby2Cache cache = Proxy.getProxy<Baby2Cache>("push-cache");
		// Polls for at most 100 steps of 0.05 s, which is 5 s of game time, before the assert
		// fails.
		for (int i = 0; i < 100 && !cache.IsCacheComplete(); i++) Player.Do("wait 0.05");
		Assert.True(cache.IsCacheComplete());
		return cache;
	}

	[Fact]
	public void CatalogueForTheSystemLanguageIsCachedInMemoryAndOnDisk()
	{
		string data = Player.NewDataPath();
		StringWriter server = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(server);
		Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
		try
		{
			Player.Start(data);
			Baby2Cache cache = CompleteCache();
			// PromotionServer logs on standard error, which is captured above, as "promotion GET
			// <absolute target> 200 OK". LANG=es, set before Start, has to show up as lang=es in
			// the query.
			Assert.Contains("/promotion/v0/moregame?lang=es 200", server.ToString());
			foreach (string url in Urls("recommendedApps", "iconUrl").Concat(Urls("editorApps", "iconUrl")))
			{
				Assert.NotNull(cache.GetTextureFrame(url));
				Assert.True(File.Exists(CachedFile(data, url)));
			}
			// Interstitial thumbnails go to disk only: they have a file but no in-memory frame.
			// Portrait thumbnails are not fetched at all.
			foreach (string url in Urls("interstitialApps", "thumbnailUrl"))
			{
				Assert.Null(cache.GetTextureFrame(url));
				Assert.True(File.Exists(CachedFile(data, url)));
			}
			Assert.All(Urls("interstitialApps", "portraitThumbnailUrl"), url => Assert.False(File.Exists(CachedFile(data, url))));
			// The expected text is LitJson's re-serialization of the parsed catalogue, not the
			// file's own formatting.
			Assert.Equal(JsonMapper.ToJson(Catalogue), File.ReadAllText(Path.Combine(data, "image", "WebMainFrame.json")));
		}
		finally
		{
			// Standard error and LANG are restored even when an assert fails, so later in-process
			// tests neither log into this writer nor request Spanish.
			Console.SetError(error);
			Environment.SetEnvironmentVariable("LANG", null);
		}
	}

	[Fact]
	public void WithoutThePromotionServerOrWithABodyThatIsNotJsonTheSavedCatalogueAndIconsAreUsed()
	{
		string data = Player.NewDataPath();
		Player.Run("wait 0.5", data);
		string firstIcon = Path.GetFileName(CachedFile(data, Urls("recommendedApps", "iconUrl")[0]));
		string busy = Player.NewDataPath();
		// The busy server answers the catalogue path with 200 and this HTML body.
		File.WriteAllText(Path.Combine(busy, "moregame.json"), "<html>Service busy</html>");
		PromotionServer busyServer = new PromotionServer(busy);
		// Both runs reuse the filled data folder. The first has no http_proxy, because Run removes
		// it, so no server is reached. The second sends its requests to the busy server.
		foreach (string output in new[] { Player.Run("wait 4.2;look", data, "--offline"), Player.Run("wait 4.2;look", data, "--offline", "http_proxy=http://127.0.0.1:" + busyServer.Port) })
		{
			Assert.Contains("WEB读取mainframe失败", output);
			// The MoreGames sprite named after the first recommended icon's cached file shows that
			// the icon came from disk.
			Assert.Contains("look MoreGames " + firstIcon, output);
		}
	}

	[Fact]
	public void ReturningToTheMenuKeepsTheFirstCache()
	{
		Player.Start();
		Baby2Cache cache = CompleteCache();
		Player.Do("click Button1;wait 1;click Button0;wait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Same(cache, Proxy.getProxy<Baby2Cache>("push-cache"));
		// This uses Object's bool conversion, so it fails if the cache was destroyed on the way
		// back.
		Assert.True(cache);
		// Exactly one active object holds a Baby2Cache, so reloading the menu did not add a second
		// one.
		Assert.Single(Engine.ActiveObjects, o => o.GetComponent<Baby2Cache>() != null);
	}

	[Fact]
	public void MoreGamesIconShowsEachRecommendedIconInTurnEveryFourSeconds()
	{
		Player.Start();
		SpriteRenderer icon = Engine.Find("MoreGames").GetComponent<SpriteRenderer>();
		string[] urls = Urls("recommendedApps", "iconUrl");
		Player.Do("wait 4.2");
		Baby2Cache cache = Proxy.getProxy<Baby2Cache>("push-cache");
		// The first URL is appended to check the wrap-around. With three icons, the checks at 4.2
		// s, 8.2 s, 12.2 s and 16.2 s expect the icons in turn 0, 1, 2, 0.
		foreach (string url in urls.Append(urls[0]))
		{
			Assert.Same(cache.GetTextureFrame(url), icon.sprite.texture);
			Player.Do("wait 4");
		}
	}
}
