using System;
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureBackground : MonoBehaviour
{
    public RawImage imageRT;

    public void WindowOpened(Texture _lastRenderTexture)
    {
        throw new NotImplementedException();
    }

    public void DisableRenderTexture()
    {
        throw new NotImplementedException();
    }
}
