/*
 * Reapplies the stored lightmap index and scale-offset to each listed renderer when the component
 * is enabled, restoring per-renderer lightmap assignments. The context menu entry runs the same
 * step in the editor, a coroutine runs it after a two-second wait, and a static helper applies the
 * data with a caller-supplied index offset.
 */
using UnityEngine;

using System.Collections;

public class PrefabLightmapData : MonoBehaviour
{
    /// <summary>
    /// Serialised per-renderer bake data; lightmapOffsetScale is written directly to
    /// Renderer.lightmapScaleOffset.
    /// </summary>
    [System.Serializable]
    private struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [SerializeField]
    private RendererInfo[] m_RendererInfo;
    [SerializeField]
    private Texture2D[] m_Lightmaps;

    void OnEnable()
    {
        ApplyRendererInfoMenu();
    }

    IEnumerator IApplyRendererInfoMenu()
    {
        yield return new WaitForSeconds(2);
        ApplyRendererInfoMenu();
    }

    [ContextMenu("Apply backed data")]
    private void ApplyRendererInfoMenu()
    {
        RendererInfo[] infos = m_RendererInfo;
        int lightmapOffsetIndex = LightmapSettings.lightmaps.Length;
        // The offset ends up as 0, so the stored indices are applied unchanged.
        lightmapOffsetIndex = 0;
        for (int i = 0; i < infos.Length; i++)
        {
            // RendererInfo is a struct, so info is a copy, but renderer is a reference, so the
            // writes reach the actual Renderer.
            RendererInfo info = infos[i];
            info.renderer.lightmapIndex = info.lightmapIndex + lightmapOffsetIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }

    /// <summary>
    /// The same loop with an explicit offset: a stored index of 1 with an offset of 3 becomes
    /// lightmapIndex 4.
    /// </summary>
    private static void ApplyRendererInfo(RendererInfo[] infos, int lightmapOffsetIndex)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            RendererInfo info = infos[i];
            info.renderer.lightmapIndex = info.lightmapIndex + lightmapOffsetIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }
}
