/*
 * Animates a caustic effect by loading a numbered sequence of textures from Resources and cycling
 * them into the renderer's shared material on a timer. OnEnable settles the settings, loads the
 * frames, pushes scale and brightness to the material and restarts the frame coroutine; OnDisable
 * stops it. Because the shared material is edited, every renderer using that material shows the
 * same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CausticSpriteFrames_Driver : MonoBehaviour
{
	private Renderer m_Renderer;
	private Material m_Material;

	[SerializeField]
	private bool useBuiltInScriptSettings = true;
	/// <summary>
	/// These defaults overwrite the serialized fields on enable when useBuiltInScriptSettings is
	/// true; the serialized values are used only when it is false.
	/// </summary>
	private static readonly int framesCountStd = 64;
	private static readonly float delayBetweenFramesStd = 0.06f;
	private static readonly float causticScaleStd = 2.0f;
	private static readonly float causticBrightnessStd = 0.27f;

	[SerializeField] private int framesCount = -1;					//должно быть больше или равно 1. Количество тайлов перебираемых скриптом
	[SerializeField] private float delayBetweenFrames = -1.0f;		//период смены тайла
	[SerializeField] private float causticScale = -1.0f;
	[SerializeField] private float causticBrightness = -1.0f;
	private List<Texture2D> causticFrames;
	private Coroutine updateTextureCoroutine;
	private int currentFrameId = 0;

	private void OnEnable()
	{
		if (useBuiltInScriptSettings){	//растягиваем встроенные в скрипт параметры
			framesCount = framesCountStd;
			delayBetweenFrames = delayBetweenFramesStd;
			causticScale = causticScaleStd;
			causticBrightness = causticBrightnessStd;
		}
		m_Renderer = gameObject.GetComponent<Renderer>();
		m_Material = m_Renderer.sharedMaterial;

		// Frames load only on the first enable; later enables reuse the same list.
		if (causticFrames == null){
			causticFrames = new List<Texture2D>();

			for (int i = 1; i <= framesCount; i++){
				string suffix = i.ToString();
				// Pads to two digits, so frame 7 loads the _07 texture and frame 12 the _12 one.
				if (i < 10){
					suffix = "0" + suffix;
				}
				causticFrames.Add(Resources.Load<Texture2D>("Textures/TA_FX_CausticTiles/TA_FX_Caustics_" + suffix));
			}
		}

		m_Material.SetFloat("_CausticScale", causticScale);
		m_Material.SetFloat("_CausticBrightness", causticBrightness);

		// Stopping any earlier coroutine keeps one frame loop running at a time.
		if (updateTextureCoroutine != null){
			StopCoroutine(updateTextureCoroutine);
		}
		updateTextureCoroutine = StartCoroutine(UpdateTexture());
	}

	private void OnDisable(){
		if (updateTextureCoroutine != null){
			StopCoroutine(updateTextureCoroutine);
			updateTextureCoroutine = null;
		}
	}

	private IEnumerator UpdateTexture()
	{
		while (true)
		{
			// Wraps the index, so 64 frames play as 0 to 63 and back to 0; currentFrameId survives
			// a disable, so re-enabling resumes where it stopped.
			if (currentFrameId >= framesCount){
				currentFrameId = 0;
			}

			m_Material.SetTexture("_CausticFrame", causticFrames[currentFrameId]);
			currentFrameId++;

			yield return new WaitForSeconds(delayBetweenFrames);
		}
	}

}	//end of class CausticSpriteFrames_Driver
