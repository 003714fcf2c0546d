/*
 * Shows a raw image of a render texture. A null texture keeps the previous one, but the image is
 * still enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureBackground : MonoBehaviour
{
    public RawImage imageRT;

    public void WindowOpened(Texture _lastRenderTexture)
    {
        if (_lastRenderTexture != null)
        {
            imageRT.texture = _lastRenderTexture;
        }
        imageRT.enabled = true;
    }

    public void DisableRenderTexture()
    {
        imageRT.enabled = false;
    }
}
