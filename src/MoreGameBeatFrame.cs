/*
 * Cycles a sprite renderer through the icons of the recommended apps in the catalog held by the
 * "push-cache" Baby2Cache. It shows the next icon every maxChangedFrameTime seconds and wraps to
 * the first after the last.
 */
using UnityEngine;

public class MoreGameBeatFrame : MonoBehaviour
{
    public SpriteRenderer moreGameSpriteRender;
    public float pixelsPerUnit = 100;
    public float maxChangedFrameTime = 4.0f;

    private float changedFrameTime = 0;
    private int frameIndex = -1;
    private LitJson.JsonData apps;

    private void Start()
    {
        // Starting at the limit makes the first frame with nonzero elapsed time show an icon at
        // once instead of waiting a full interval.
        changedFrameTime = maxChangedFrameTime;
    }

    private void Update()
    {
        this.changedFrameTime += Time.deltaTime;
        if (this.changedFrameTime > maxChangedFrameTime)
        {
            this.changedFrameTime = 0;    
            // The app list is looked up on each tick until it is found, then kept.
            this.checkAppInfos();
            if(this.apps == null || this.apps.Count == 0)
            {
                return;
            }
            if (moreGameSpriteRender == null)
            {
                return;
            }

            // The index advances even when an icon is not cached yet, so that app is skipped this
            // round. With three apps the index goes 0, 1, 2, 0.
            this.frameIndex++;
            if (this.frameIndex >= this.apps.Count)
            {
                this.frameIndex = 0;
            }

            LitJson.JsonData data = Baby2Cache.GetJsonValue(this.apps[this.frameIndex], "iconUrl");
            if(data == null)
            {
                return;
            }

            Sprite sprite = this.GetSpriteFrame(data.ToString());
            if (sprite == null)
            {
                return;
            }

            moreGameSpriteRender.sprite = sprite;
        }
    }

    private void checkAppInfos()
    {
        if (this.apps == null)
        {
            Baby2Cache cache = this.getCache();
            LitJson.JsonData mainFrame = cache != null ? cache.GetMainFrame() : null;

            if (mainFrame != null)
            {

                 LitJson.JsonData recommendedApps = Baby2Cache.GetJsonValue(mainFrame, "recommendedApps");
                 if(recommendedApps != null)
                 {
                     this.apps = Baby2Cache.GetJsonValue(recommendedApps, "apps");
                 }
            }
        }
    }

    Sprite GetSpriteFrame(string url)
    {
        Baby2Cache cache = this.getCache();
        if (cache == null)
        {
            return null;
        }
        return cache.GetSpriteFrame(url, pixelsPerUnit);
    }

    Baby2Cache getCache()
    {
        return Proxy.getProxy<Baby2Cache>("push-cache");
    }
}
