/*
 * Keeps one persistent instance that fetches a JSON promotion catalog and the images it lists, and
 * saves both under an image folder in persistent storage. Start first reads any saved catalog,
 * then requests the web one; the web copy wins and is saved, otherwise the saved copy is used.
 * With a catalog, icons for recommended and editor apps are read from disk or downloaded one at a
 * time into an in-memory texture map keyed by URL. After that, interstitial thumbnails for the
 * current orientation are downloaded to disk only. The shared enumerator readFileRang drives both
 * passes in turn.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class Baby2Cache : MonoBehaviour
{
    private const string baby2WebUrl = "http://api.promo-catalog.example/promotion/v0/moregame?lang=";
    private string localMainFrameUrl = "WebMainFrame.json";
    private string localPath;
    private string localLoadPath;
    private LitJson.JsonData localJsonData;
    private LitJson.JsonData webJsonData;
    private LitJson.JsonData mainFrame;
    /// <summary>
    /// Enumerator over the URLs of the pass in progress. Each finished download calls the pass
    /// again, which advances it, and it is set to null when a pass runs out.
    /// </summary>
    private IEnumerator readFileRang;
    
    /// <summary>
    /// Texture per source URL, filled only by the icon pass; the interstitial pass writes to disk
    /// but not here.
    /// </summary>
    private Dictionary<string, Texture2D> spriteFrameCache = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Set only after both image passes have finished.
    /// </summary>
    private bool cacheComplete = false;
    private Baby2Push baby2Push;

    public LitJson.JsonData GetMainFrame()
    {
        return mainFrame;
    }

    public bool IsCacheComplete()
    {
        return cacheComplete;
    }

    public Texture2D GetTextureFrame(string url)
    {
        if (spriteFrameCache.ContainsKey(url))
        {
            return spriteFrameCache[url];
        }
        return null;
    }
    public Sprite GetSpriteFrame(string url, float pixelsPerUnit = 100)
    {
        Texture2D texture = GetTextureFrame(url);
        if (texture == null)
        {
            return null;
        }

        // A new Sprite is built on every call, covering the whole texture with its pivot at the
        // centre.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
    }
    private string GetWebUrl()
    {
        return baby2WebUrl + GetLanguage();
    }
    private void Awake()
    {
        Debug.Log("Baby2Cache Awake");

        // Only one instance lives. A later one that finds another registered under "push-cache"
        // destroys its own GameObject, while the first registers itself and persists across scene
        // loads.
        Baby2Cache baby2Cache = Proxy.getProxy<Baby2Cache>("push-cache");
        if (baby2Cache != null && baby2Cache != this)
        {
            Debug.LogWarning("Baby2Cache had exist");
            GameObject.Destroy(gameObject);
            return;
        }
        Proxy.addProxy("push-cache", this);
        DontDestroyOnLoad(gameObject);

        localPath = UnityEngine.Application.persistentDataPath + "/image/";
        if (!System.IO.Directory.Exists(localPath))
        {
            System.IO.Directory.CreateDirectory(localPath);
        }
        localLoadPath = "file:///" + localPath;
    }
    private void Start()
    {

        // The interstitial pass asks this object for the orientation.
        baby2Push = Proxy.getProxy<Baby2Push>("push-push");

        // With no catalog from either the web or disk, no images are fetched and cacheComplete
        // stays false.
        DownLoadMainFrame(() => {
            if(GetMainFrame() != null) { 
                DownLoadAllTexture();
            }
        });
    }

    private void DownLoadAllTexture()
    {
        // Icon URLs from recommendedApps and then editorApps go into one list in catalog order.
        // When a URL appears in both, its second occurrence is read from the file the first one
        // saved.
        List<string> downLoadRecommendedAppsRang = new List<string>();

        JsonData recommendedAppJsonData = GetMainFrame()["recommendedApps"]["apps"];
        if (recommendedAppJsonData != null && recommendedAppJsonData.IsArray)
        {
            for (int i = 0; i < recommendedAppJsonData.Count; i++)
            {
                JsonData data = recommendedAppJsonData[i];
                downLoadRecommendedAppsRang.Add(data["iconUrl"].ToString());
            }
        }
       JsonData editorAppJsonData= GetMainFrame()["editorApps"]["apps"];
        if (editorAppJsonData != null && editorAppJsonData.IsArray)
        {
            for (int i = 0; i < editorAppJsonData.Count; i++)
            {
                JsonData data = editorAppJsonData[i];
                  downLoadRecommendedAppsRang.Add(data["iconUrl"].ToString());
            }
        }

       readFileRang = downLoadRecommendedAppsRang.GetEnumerator();

       DownLoadTexture(onDownloadIconComplete);
    }

    private void onDownloadIconComplete()
    {
        // Landscape takes thumbnailUrl and portrait takes portraitThumbnailUrl, so only one
        // orientation's images are stored.
        List<string> downLoadUrls = new List<string>();
        JsonData data = GetMainFrame()["interstitialApps"]["apps"];
        if (data != null && data.IsArray)
        {
            for (int i = 0; i < data.Count; i++)
            {
                JsonData d = data[i];
                if(baby2Push.isLandscape())
                    downLoadUrls.Add(d["thumbnailUrl"].ToString());
                else
                    downLoadUrls.Add( d["portraitThumbnailUrl"].ToString());
               
            }
        }
        readFileRang = downLoadUrls.GetEnumerator();

        DownloadToLoadNoCache(onDownLoadTextureComplete);
    }

    private void onDownLoadTextureComplete()
    {
        Debug.Log("read cache complete");

        cacheComplete = true;
    }

    void DownLoadMainFrame(Action completeCallback)
    {
        // If the saved catalog is missing or fails to parse, localJsonData stays null; the web
        // request is made either way.
        string localMainframePath = this.localPath + this.localMainFrameUrl;
        if (File.Exists(localMainframePath))
        {
            try
            {
                localJsonData = LitJson.JsonMapper.ToObject(File.ReadAllText(localMainframePath));
                Debug.Log("本地读取mainframe成功");
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
                Debug.Log("本地读取mainframe失败");
            }
        }
        else
        {
            Debug.Log("本地读取mainframe失败");
        }

        DownLoadMainFrame(GetWebUrl(), (result1, json1) =>
        {
            if (result1)
            {
                Debug.Log("WEB读取mainframe成功");

                webJsonData = json1;

                // Every good web response overwrites the saved copy, so a later launch can fall
                // back to it when offline.
                SaveMainFrameToLocal(webJsonData);
            }
            else
            {
                Debug.Log("WEB读取mainframe失败");
            }
            // Web data is preferred over the saved copy. If neither exists, mainFrame keeps its
            // previous value.
            if (webJsonData != null)
            {
                mainFrame = webJsonData;
            }
            else if (localJsonData != null)
            {
                mainFrame = localJsonData;
            }

            completeCallback();
        });
    }

    private void DownLoadMainFrame(string url, Action<bool, JsonData> callback)
    {
        MonoBehaviour monoBehaviour = this;

        // Unity's bool check on this is false once the object is destroyed, so the callback then
        // reports failure instead of a coroutine being started.
        if (monoBehaviour)
        {
            monoBehaviour.StartCoroutine(DownloadMainframeProcess(url, callback));
        }
        else
        {
            callback(false, null);
        }
    }

    private IEnumerator DownloadMainframeProcess(string url, Action<bool, JsonData> callback)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www == null || www.error != null)
        {
            callback(false, null);
        }
        else
        {
            // A body that is not valid JSON counts as a failed request, so the saved copy is used.
            JsonData json = null;
            try
            {
                // RemoveBom runs first so that a leading byte order mark or NUL characters do not
                // reach the parser.
                json = LitJson.JsonMapper.ToObject(RemoveBom(www.text));
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
            callback(json != null, json);
        }
    }

    private void DownLoadTexture(Action downloadComplete)
    {
        // Each call handles one URL, and the next call comes from the download callback, so images
        // load one after another. Empty URLs are skipped at once, and a failed download just moves
        // on to the next URL.
        if (readFileRang == null || !readFileRang.MoveNext())
        {
            readFileRang = null;
            downloadComplete();
            return;
        }

        string url = (string)readFileRang.Current;
        if (string.IsNullOrEmpty(url))
        {
            DownLoadTexture(downloadComplete);
            return;
        }
        string fileName = convertMD5FileName(url);
        string localName = this.localPath + fileName;

        // A file saved by an earlier run is loaded from disk instead of the web. Either way the
        // texture is cached under the original URL, not the disk path.
        if (File.Exists(localName))
        {
            DownLoadTexture(localLoadPath + fileName, (result, texture2D) =>
            {
                if (result)
                {
                    AddCache(url, texture2D);
                }
                DownLoadTexture(downloadComplete);
            });
        }
        else
        {
            DownLoadTexture(url, (result, texture2D) =>
            {
                if (result)
                {
                    Debug.Log("download:" + url);

                    AddCache(url, texture2D);
                    // Newly downloaded images are written to disk so that later runs take the disk
                    // branch.
                    SaveTexture2DToLocal(localName, texture2D);
                }
                DownLoadTexture(downloadComplete);
            });
        }
    }

     private void DownloadToLoadNoCache(Action complete)
    {
        if (readFileRang == null || !readFileRang.MoveNext())
        {
            readFileRang = null;
            complete();
            return;
        }

        string url = (string)readFileRang.Current;
        if (string.IsNullOrEmpty(url))
        {
            DownloadToLoadNoCache(complete);
            return;
        }
        string fileName = convertMD5FileName(url);
        string localName = this.localPath + fileName;

        // Files already on disk are skipped without being loaded, because this pass only fills the
        // disk.
        if (File.Exists(localName))
        {
             DownloadToLoadNoCache(complete);
        }
        else
        {
            DownLoadTexture(url, (result, texture2D) =>
            {
                if (result)
                {
                    Debug.Log("download:" + url);
                    SaveTexture2DToLocal(localName, texture2D);
                }
                DownloadToLoadNoCache(complete);
            });
        }
    }

    /// <summary>
    /// Loads a previously saved image for url from disk and hands it to callback. If no file
    /// exists, it reports false with a null texture and makes no request.
    /// </summary>
    public void readLocalTextureFromUrl(string url, Action<bool, Texture2D> callback)
    {
        string fileName = convertMD5FileName(url);
        string localName = this.localPath + fileName;

        if (File.Exists(localName))
        {
            DownLoadTexture(localLoadPath + fileName, (result, texture2D) =>
            {
                callback(result, texture2D);
            });
        }
        else
        {
            callback(false, null);
        }
    }

    private string converLocalPathFromUrl(string url)
    {
        string fileName = convertMD5FileName(url);
        string localName = this.localPath + fileName;
        return localName;
    }
    private string convertLocalLoadPathFromUrl(string url)
    {
        string fileName = convertMD5FileName(url);
        return localLoadPath + fileName;
    }
    private string convertMD5FileName(string url)
    {
        return EncryptWithMD5(url) + (url.IndexOf(".png") > -1 ? ".png" : ".jpg");
    }

    private void DownLoadTexture(string url, Action<bool, Texture2D> callback)
    {
        StartCoroutine(DownLoadTextureProcess(url, callback));
    }

    private IEnumerator DownLoadTextureProcess(string url, Action<bool, Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www == null || www.error != null)
        {
            callback(false, null);
        }
        else
        {
            callback(true, www.texture);
        }
    }

    private static string RemoveBom(string p)
    {
        // The UTF-8 preamble decodes to the single character U+FEFF, which is stripped only at the
        // start; NUL characters are removed everywhere.
        string utfPreSuf = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
        if (p.StartsWith(utfPreSuf))
        {
            p = p.Remove(0, utfPreSuf.Length);
        }
        return p.Replace("\0", string.Empty);
    }

    static string GetLanguage()
    {
        return UtilInfo.GetLanguage();
    }

    private void SaveMainFrameToLocal(JsonData json)
    {
        string path = this.localPath + this.localMainFrameUrl;
        File.WriteAllText(path,LitJson.JsonMapper.ToJson(json));
        Debug.Log("mainframe保存成功");
    }

    private void SaveTexture2DToLocal(string filePath, Texture2D texture2D)
    {
        // Whatever extension the file name carries, the bytes written are PNG-encoded.
        byte[] bytes = texture2D.EncodeToPNG();
        File.WriteAllBytes(filePath, bytes);
    }

    private string EncryptWithMD5(string source)
    {
        byte[] sor = System.Text.Encoding.UTF8.GetBytes(source);
        MD5 md5 = MD5.Create();
        byte[] result = md5.ComputeHash(sor);
        // The 16 hash bytes, each written as two hex digits, give 32 characters, which fits the
        // capacity of 40.
        System.Text.StringBuilder strbul = new System.Text.StringBuilder(40);
        for (int i = 0; i < result.Length; i++)
        {
            strbul.Append(result[i].ToString("x2")); 
        }
        return strbul.ToString();
    }

    private void AddCache(string url, Texture2D texture2D)
    {
        // Null textures are ignored, and a URL already present has its texture replaced.
        if (texture2D == null)
        {
            return;
        }
        if (spriteFrameCache.ContainsKey(url))
        {
            spriteFrameCache[url] = texture2D;
        }
        else
        {
            spriteFrameCache.Add(url, texture2D);
        }
    }

    public static JsonData GetJsonValue(JsonData data, string key)
    {
        // Returns null for null data or a missing key instead of throwing, which lets callers
        // chain lookups.
        if (data == null)
        {
            return null;
        }
        if (data.Keys.Contains(key))
        {
            return data[key];
        }
        return null;
    }

    public LitJson.JsonData getInterstitialApps()
    {
        // Returns the interstitialApps.apps node, or null when the catalog or either key is
        // missing.
        if (GetMainFrame() == null) return null;
        LitJson.JsonData arr = Baby2Cache.GetJsonValue(GetMainFrame(), "interstitialApps");
        if (arr == null) return null;
        return Baby2Cache.GetJsonValue(arr, "apps");
    }
}
