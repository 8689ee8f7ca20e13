using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a highlight sweep on either a UI Image or a SpriteRenderer by writing shader properties
/// on a per-instance material.
/// </summary>
[System.Serializable()]
[ExecuteInEditMode()]
///This script is attached to sprite rendered to produce moving highlight effect. 
[AddComponentMenu("2D/Shiny Reflect")]
public class UIShinyReflect : MonoBehaviour
{
    private static string PATH_TEXTURE_SWIPE = "Match3/GamePieceShinyReflect/ShinyReflectGradient";

	/*texture used to produce reflection
	 * for best results, make sure that the entire surface of the image
	 * is covered by this texuture, with a bit of overlap*/
	[HideInInspector] public Texture2D __MainTex2;
	
	/*Opacity of the Shining, passed to the shader inverted. Left at default - 1*/
	[HideInInspector][Range(0,1)] public float _Alpha = 1;
	
	/*horizontal position of the vertical ray of light
	 * this is what you need to control from a script to 
	 * produce the light sweep. Here it is made accessible for debug.*/
	[HideInInspector][Range(-0.5f, 1.5f)] public float Light = 1.5F;
	/*Width of the light sweep*/
	[HideInInspector][Range(0.05f, 2.0f)] public float LightSize = 2f;
	
	/*Brightness of the light sweep*/
	[HideInInspector][Range(0,2)] public float Intensity = 0.3F;

    [HideInInspector]
    [Range(0, 1)]
    public float OnlyLight = 0;

    [HideInInspector]
    [Range(-1, 1)]
    public float LightBump = 0;
		
	/*Location of the shining shader. Change this field if you installed Shining 
	 * in some non-standard directory (or renamed the plugin directory)*/
	private string PATH_SHADER = "2D/Shiny_Reflect";
	
	/*this is the material created on the base of the shader*/
	private Material m_ShinyReflectMaterial;
    private static Material m_DefaultMaterial;
    private UnityEngine.UI.Image m_CanvasImage = null;
    private SpriteRenderer m_SpriteRenderer = null;
    private Coroutine m_ShinyReflectUICoroutine;

    private float START_DISTORTION = 1.5f;
    private float END_DISTORTION = -0.5f;

    public void StartShinyReflectUI(float shinyTime, float delay)
    {
        if (m_CanvasImage != null)
        {
            m_ShinyReflectUICoroutine = StartCoroutine(ShinyReflectSpriteCoroutine(shinyTime, delay));
        }
    }

    public void ResetUIShinyReflect()
    {
        Cancel();
        ResetIntensity();
    }

    private void Cancel()
    {
        if (m_ShinyReflectUICoroutine != null)
        {
            // Assumes m_CanvasImage is set, which holds because the coroutine is only started when
            // the image exists.
            m_CanvasImage.material.SetFloat("_Distortion", START_DISTORTION);
            ResetIntensity();
            StopCoroutine(m_ShinyReflectUICoroutine);
        }

        m_ShinyReflectUICoroutine = null;
    }

    private IEnumerator ShinyReflectSpriteCoroutine(float shinyTime, float delay)
    {
        // The delay runs before the shine material is applied, so during the wait the image keeps
        // whatever material it had.
        yield return new WaitForSeconds(delay);

        m_CanvasImage.material = m_ShinyReflectMaterial;
        m_CanvasImage.material.SetFloat("_Distortion", START_DISTORTION);
        UpdateRenderer();

        float timer = 0;
        while (timer < shinyTime)
        {
            // Sweeps _Distortion from 1.5 down to -0.5 over shinyTime; halfway through, timer /
            // shinyTime is 0.5 and the value is 0.5. The last frame may stop just short of -0.5
            // because the loop exits once timer reaches shinyTime.
            m_CanvasImage.material.SetFloat("_Distortion", Mathf.Lerp(START_DISTORTION, END_DISTORTION, timer / shinyTime));
            timer += Time.deltaTime;
            yield return null;
        }

        // Cancel sees the still-set coroutine handle and puts _Distortion back to the start value
        // before clearing the handle.
        Cancel();
    }

    private void ResetIntensity()
    {
        if (m_SpriteRenderer != null)
        {
            // Zeroes the sweep on the shared shine material before the renderer is switched back
            // to the plain sprite material, so the shine material is left at rest for later use.
            m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", -0.5f);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value3", 0);
            m_SpriteRenderer.sharedMaterial = m_DefaultMaterial;
        }
        else if (m_CanvasImage != null)
        {                      
            // UI images keep the shine material and only have the sweep position and brightness
            // zeroed.
            m_CanvasImage.material.SetFloat("_Distortion", -0.5f);
            m_CanvasImage.material.SetFloat("_Value3", 0);
        }
    } 

    private void Init()
    {        
        // Runs the lookup only while no shine material exists, so repeated calls from Awake and
        // the editor reuse the first material and renderer.
        if (m_ShinyReflectMaterial == null)
        {
            m_CanvasImage = null;
            m_SpriteRenderer = null;

            // A UI Image takes priority; a sprite renderer is used only when the object has no
            // Image.
            if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                m_CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image>();
            }
            else if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                if (m_SpriteRenderer == null)
                {
                    m_SpriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
                }
            }

            // Each instance builds its own material from the shader, so sweeping one piece does
            // not move the highlight on others.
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
           
			if(__MainTex2)
			{
				// Repeat wrapping lets the gradient tile when the sweep position falls outside
				// 0..1, as the -0.5..1.5 range allows.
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

    /**
	 * this function is used to update the properties of the ShinyReflectShader from the inspector
	 */
    public void CallUpdateFromEditor()
    {
        Init();
        UpdateRenderer();
    }
	
	/*get shader file, make a material, assign textures*/
	void Awake()
	{
        Init();
        // The default sprite material is static and built once for all instances; it must exist
        // before ResetIntensity hands it to a sprite renderer.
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
		if(m_SpriteRenderer != null)
		{			
            // _Alpha is sent inverted, so the default 1 reaches the shader as 0.
            m_SpriteRenderer.sharedMaterial.SetFloat("_Alpha", 1 - _Alpha);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Distortion", Light);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value2", LightSize);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value3", Intensity);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value4", OnlyLight);
            m_SpriteRenderer.sharedMaterial.SetFloat("_Value5", LightBump);
        }
        else if (m_CanvasImage != null)
        {
            m_CanvasImage.material.SetFloat("_Alpha", 1 - _Alpha);
            m_CanvasImage.material.SetFloat("_Distortion", Light);
            m_CanvasImage.material.SetFloat("_Value2", LightSize);
            m_CanvasImage.material.SetFloat("_Value3", Intensity);
            m_CanvasImage.material.SetFloat("_Value4", OnlyLight);
            m_CanvasImage.material.SetFloat("_Value5", LightBump);
        }
	}

	void OnDestroy()
	{
		// Materials are torn down only in the editor outside play mode, leaving them untouched
		// when play mode ends.
		if(!Application.isPlaying && Application.isEditor) // prevent destroy of material when leaving playmode
		{
			if (m_ShinyReflectMaterial != null)
			{
				DestroyImmediate(m_ShinyReflectMaterial);
			}

            // The renderer gets its default material back only while the object is active.
            if (gameObject.activeSelf)
            {
                if (m_SpriteRenderer != null && m_DefaultMaterial != null)
                {
                    m_SpriteRenderer.sharedMaterial = m_DefaultMaterial;
                    m_SpriteRenderer.sharedMaterial.hideFlags = HideFlags.None;
                }
                else if (m_CanvasImage != null)
                {
                    m_CanvasImage.material = m_DefaultMaterial;
                    m_CanvasImage.material.hideFlags = HideFlags.None;
                }
            }
        }
    }
}
