/*
 * Renders the source camera into a temporary screen-sized RenderTexture and returns a readable
 * Texture2D copy of it. The object deactivates itself in Awake and is activated by
 * GetScreenLocation. Both the camera's target and RenderTexture.active are saved and restored
 * around the render, and sourceRender holds the most recently returned texture.
 */
using UnityEngine;

public class ScreenshotCamera : MonoBehaviour
{

    public Camera source;

    [SerializeField]
    private RenderTexture renderTexture;
    [SerializeField]
    private Texture2D sourceRender;

    void OnEnable()
    {
        renderTexture = null;
    }
    /// <summary>
    /// Starts inactive; GetScreenLocation turns it on, and it stays on after that method returns.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public Texture2D GetScreenLocation()
    {
        gameObject.SetActive(true);
        renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
        // Intermediate texture; GetRTPixels destroys it and replaces sourceRender with the texture
        // it returns.
        sourceRender = new Texture2D(Screen.width, Screen.height);

        // ReadPixels reads from RenderTexture.active, so the current active target and the camera
        // target are saved here and restored after the read.
        RenderTexture resRenderTexture = RenderTexture.active;
        RenderTexture.active = renderTexture;
        RenderTexture resSourceTargetTexture = source.targetTexture;
        source.targetTexture = renderTexture;
        source.Render();
        sourceRender.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        source.targetTexture = resSourceTargetTexture;
        RenderTexture.active = resRenderTexture;
        // Second read of the same render into a texture that is applied and returned.
        Texture2D result = GetRTPixels(renderTexture);
        // Release frees the GPU memory, Destroy removes the object, and clearing the field drops
        // the reference.
        renderTexture.Release();
        Destroy(renderTexture);
        renderTexture = null;
        return result;
    }

    Texture2D GetRTPixels(RenderTexture rt)
    {
        RenderTexture currentActiveRT = RenderTexture.active;
        RenderTexture.active = rt;
        Texture2D tex = new Texture2D(rt.width, rt.height);
        tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
        RenderTexture.active = currentActiveRT;
        // Apply uploads the pixels read on the CPU side so the texture can be drawn.
        tex.Apply();
        if (sourceRender != null)
            Destroy(sourceRender);
        sourceRender = tex;
        return tex;
    }

    void OnDisable()
    {
        gameObject.SetActive(false);
        renderTexture = null;
    }
}
