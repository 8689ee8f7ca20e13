/*
 * Adds a sweeping shine to a sprite or UI image by putting a material made from the
 * "2D/Shiny_Reflect" shader on it and setting its float properties. Start runs Init, which builds
 * the per-instance shine material and pushes the inspector values to it. Start then swaps the
 * sprite back to a shared default material. StartShinyReflectSprite later puts the shine material
 * back on. Its coroutine moves _Distortion from 1.5 down to -0.5 and then restores the default
 * material through Cancel and ResetIntensity. The timed sweep only runs for SpriteRenderer
 * targets; Image targets just keep the shine material with the inspector values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("2D/Shiny Reflect"), ExecuteInEditMode, System.Serializable]
public class GamePieceShinyReflect : MonoBehaviour
{
    [HideInInspector]
    public Texture2D __MainTex2;

    [HideInInspector, Range(0f, 1f)]
    public float _Alpha = 1f;

    [HideInInspector, Range(-0.5f, 1.5f)]
    public float Light = 1.5f;

    [HideInInspector, Range(0.05f, 2f)]
    public float LightSize = 2f;

    [HideInInspector, Range(0f, 2f)]
    public float Intensity = 0.3f;

    [HideInInspector, Range(0f, 1f)]
    public float OnlyLight = 0f;

    [HideInInspector, Range(-1f, 1f)]
    public float LightBump = 0f;

    private Material m_ShinyReflectMaterial;
    /// <summary>
    /// Static, so every instance shares one material. The first Start to run creates it.
    /// </summary>
    private static Material m_DefaultMaterial;

    private Image m_CanvasImage;
    private SpriteRenderer m_SpriteRenderer;

    private string PATH_SHADER = "2D/Shiny_Reflect";
    private static string PATH_TEXTURE_SWIPE = "Match3/GamePieceShinyReflect/ShinyReflectGradient";

    private float START_DISTORTION = 1.5f;
    private float END_DISTORTION = -0.5f;

    private Coroutine m_ShinyReflectSpriteCoroutine;
    GameBoardPiece m_GameBoardPiece;

    /// <summary>
    /// Does nothing unless Init found a SpriteRenderer. A negative delay is treated by
    /// WaitForSeconds as no wait.
    /// </summary>
    public void StartShinyReflectSprite(float shinyTime, float delay)
    {
        if (m_SpriteRenderer != null)
        {
            if (m_GameBoardPiece == null)
            {
                m_GameBoardPiece = GetComponent<GameBoardPiece>();
                if (m_GameBoardPiece == null)
                {
                    // The piece may sit on a parent object. If none is found, the coroutine still
                    // swaps materials after the delay but skips the sweep.
                    m_GameBoardPiece = GetComponentInParent<GameBoardPiece>();
                }
            }

            m_ShinyReflectSpriteCoroutine = StartCoroutine(ShinyReflectSpriteCoroutine(shinyTime, delay));
        }
    }

    public void ResetGamePieceShinyReflect()
    {
        Cancel();
        ResetIntensity();
    }

    void Cancel()
    {
        if (m_ShinyReflectSpriteCoroutine != null)
        {
            // This code only runs while a sweep is active, which only StartShinyReflectSprite
            // starts, so m_SpriteRenderer is non-null here.
            m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", START_DISTORTION);
            ResetIntensity();
            StopCoroutine(m_ShinyReflectSpriteCoroutine);
        }
        m_ShinyReflectSpriteCoroutine = null;
    }

    IEnumerator ShinyReflectSpriteCoroutine(float shinyTime, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Swaps in the shine material only after the delay, because Start left the default
        // material on the sprite.
        m_SpriteRenderer.sharedMaterial = m_ShinyReflectMaterial;
        m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", START_DISTORTION);

        if (m_GameBoardPiece != null && m_GameBoardPiece.IsStable && !m_GameBoardPiece.IsDestroyingProcess)
        {
            // This writes _Distortion = Light, but the loop sets it again on the same frame.
            UpdateRenderer();

            float timer = 0;
            // If shinyTime is zero or negative, the loop never runs, so timer / shinyTime is never
            // divided by zero.
            while (timer < shinyTime)
            {
                if (!m_GameBoardPiece.IsStable || m_GameBoardPiece.IsDestroyingProcess)
                {
                    timer = shinyTime;
                    break;
                }

                // For example, with shinyTime = 2 and timer = 0.5, Lerp(1.5, -0.5, 0.25) gives
                // 1.0.
                m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", Mathf.Lerp(START_DISTORTION, END_DISTORTION, timer / shinyTime));

                timer += Time.deltaTime;
                yield return null;
            }
        }

        // The handle is still set here, so Cancel resets the values, puts back the default
        // material and clears the handle.
        Cancel();
    }

    void ResetIntensity()
    {
        if (m_SpriteRenderer != null)
        {
            // These writes land on whatever material is current before the swap back to the
            // default one.
            m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", -0.5f);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value3", 0f);

            m_SpriteRenderer.sharedMaterial = m_DefaultMaterial;
        }
        else if(m_CanvasImage != null)
        {
            m_CanvasImage.material.SetFloat("_Distortion", -0.5f);
            m_CanvasImage.material.SetFloat("_Value3", 0f);
        }
    }

    void Init()
    {
        // Runs only once per instance, because the shine material is created only while
        // m_ShinyReflectMaterial is null.
        if (m_ShinyReflectMaterial == null)
        {
            m_CanvasImage = null;
            m_SpriteRenderer = null;

            // An Image on the same object is chosen before a SpriteRenderer.
            if (gameObject.GetComponent<Image>() != null)
            {
                m_CanvasImage = gameObject.GetComponent<Image>();
            }
            else if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                if (m_SpriteRenderer == null)
                {
                    m_SpriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
                }
            }

            // Each instance gets its own material, so values set on it do not leak to other
            // pieces.
            m_ShinyReflectMaterial = new Material(Shader.Find(PATH_SHADER));
            m_ShinyReflectMaterial.hideFlags = HideFlags.None;

            if (m_SpriteRenderer != null)
            {
                m_SpriteRenderer.sharedMaterial = m_ShinyReflectMaterial;
            }
            else if (m_CanvasImage != null)
            {
                m_CanvasImage.material = m_ShinyReflectMaterial;
            }

            __MainTex2 = Resources.Load(PATH_TEXTURE_SWIPE) as Texture2D;
            if (__MainTex2)
            {
                // Repeat wrap lets the shader sample the gradient outside the 0–1 UV range without
                // clamping.
                __MainTex2.wrapMode = TextureWrapMode.Repeat;

                if (m_SpriteRenderer != null)
                {
                    m_SpriteRenderer.sharedMaterial.SetTexture("_MainTex2", __MainTex2);
                }
                else if (m_CanvasImage != null)
                {
                    m_CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
                }
            }
        }

        UpdateRenderer();
    }

    public void CallUpdateFromEditor()
    {
        Init();
        UpdateRenderer();
    }

    private void Start()
    {
        Init();

        // Must run before ResetIntensity, which assigns m_DefaultMaterial to the sprite.
        if (m_DefaultMaterial == null)
        {
            m_DefaultMaterial = new Material(Shader.Find("Sprites/Default"));
            if (m_DefaultMaterial == null)
            {
                m_DefaultMaterial = new Material(Shader.Find("Sprites/Default"));
            }
        }

        ResetIntensity();
    }

    void UpdateRenderer()
    {
        if (m_SpriteRenderer != null)
        {
            // The value is inverted for the shader: _Alpha = 1 sends 0, and _Alpha = 0.25 sends
            // 0.75.
            m_SpriteRenderer.sharedMaterial.SetFloat("_Alpha", 1 - _Alpha);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", Light);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value2", LightSize);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value3", Intensity);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value4", OnlyLight);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value5", LightBump);
        }
        else if(m_CanvasImage != null)
        {
            m_CanvasImage.material.SetFloat("_Alpha", 1 - _Alpha);
            m_CanvasImage.material.SetFloat("_Distortion", Light);
            m_CanvasImage.material.SetFloat("_Value2", LightSize);
            m_CanvasImage.material.SetFloat("_Value3", Intensity);
            m_CanvasImage.material.SetFloat("_Value4", OnlyLight);
            m_CanvasImage.material.SetFloat("_Value5", LightBump);
        }
    }


    private void OnDestroy()
    {
        // Runs only in the editor outside play mode, which happens because of ExecuteInEditMode.
        // It removes the material Init created and restores the default material so the object
        // keeps rendering.
        if(!Application.isPlaying && Application.isEditor)
        {
            if (m_ShinyReflectMaterial != null)
            {
                DestroyImmediate(m_ShinyReflectMaterial);
            }

            if (gameObject.activeSelf && m_DefaultMaterial != null)
            {
                if (m_SpriteRenderer != null)
                {
                    m_SpriteRenderer.sharedMaterial = m_DefaultMaterial;
                    m_SpriteRenderer.sharedMaterial.hideFlags = HideFlags.None;
                }
                else if(m_CanvasImage != null)
                {
                    m_CanvasImage.material = m_DefaultMaterial;
                    m_CanvasImage.material.hideFlags = HideFlags.None;
                }
            }
        }
    }
}
