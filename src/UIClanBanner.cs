/*
 * Shows a clan banner decoded from base64 image bytes, together with a level number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIClanBanner : MonoBehaviour
{
    public RawImage banner;
    public Text level;

    public void RefreshContent(string _bannerBase64, int _level)
    {
        // LoadImage resizes the texture to the decoded image, so the 2x2 size only serves as a
        // placeholder.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(Convert.FromBase64String(_bannerBase64));
        banner.texture = texture;
        level.text = _level.ToString();
    }
}
