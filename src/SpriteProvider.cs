using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class SpriteProvider
{
    /// <summary>
    /// Takes the image from its cache file when there, else downloads it; an invalid sprite or a
    /// failed download goes to error_cb, and only a valid download is written to the cache.
    /// </summary>
    public static void getFromUrlWithCacheStartegy(MonoBehaviour mb, string url, Action<Sprite> ok_cb, Action<string> error_cb, Func<Sprite, bool> validations)
    {
        mb.StartCoroutine(getFromUrl(url, ok_cb, error_cb, validations));
    }

    static IEnumerator getFromUrl(string url, Action<Sprite> ok_cb, Action<string> error_cb, Func<Sprite, bool> validations)
    {
        string cache_path = Path.Combine(Application.persistentDataPath, Uri.EscapeDataString(url));
        bool is_cached = File.Exists(cache_path);
        byte[] bytes;
        if (is_cached)
        {
            bytes = File.ReadAllBytes(cache_path);
        }
        else
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                error_cb(www.error);
                yield break;
            }
            bytes = www.bytes;
        }

        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(bytes))
        {
            error_cb("not an image: " + url);
            yield break;
        }
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        if (!validations(sprite))
        {
            error_cb("invalid image: " + url);
            yield break;
        }
        if (!is_cached)
        {
            File.WriteAllBytes(cache_path, bytes);
        }
        ok_cb(sprite);
    }
}
