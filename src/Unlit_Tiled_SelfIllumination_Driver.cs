/*
 * Steps a square sprite-sheet material through its cells on a timer. OnEnable sends the grid size
 * and its inverse to the shared material and starts a coroutine that moves the cell offsets every
 * m_Delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Unlit_Tiled_SelfIllumination_Driver : MonoBehaviour
{
	private Renderer m_Renderer;
	private Material m_Material;

	[SerializeField]
	private int m_FramesOnSide = 8; //задает количество кадров на одной стороне квадратной текстуры

	[SerializeField]
	private float m_Delay = 1f;

	private int m_HorizontalOffset;
	private int m_VerticalOffset;

	private void OnEnable()
	{
		m_Renderer = gameObject.GetComponent<Renderer>();
		m_Material = m_Renderer.sharedMaterial;

		m_Material.SetFloat("_CellsCount", m_FramesOnSide);
		m_Material.SetFloat("_CellsCountNormalized", 1f/((float) m_FramesOnSide));

		StartCoroutine(UpdateTexture());
	}

	private IEnumerator UpdateTexture()
	{
		while (true)
		{
			// Moves one column right; past the last column it returns to column 0 and steps the
			// row offset down, wrapping from 0 to the top, so with 8 per side (7,0) is followed by
			// (0,7).
			if (m_HorizontalOffset < m_FramesOnSide - 1){
				m_HorizontalOffset += 1;
			}
			else{
				m_HorizontalOffset = 0;
				if (m_VerticalOffset > 0){
					m_VerticalOffset -= 1;
				}
				else{
					m_VerticalOffset = m_FramesOnSide - 1;
				}
			}
			
			// Offsets are sent as fractions of the sheet, so column 3 of 8 becomes 0.375.
			m_Material.SetFloat("_FrameHorizontalRelative", ((float)m_HorizontalOffset) / m_FramesOnSide);
			m_Material.SetFloat("_FrameVerticalRelative", ((float) m_VerticalOffset)/m_FramesOnSide);

			yield return new WaitForSeconds(m_Delay);
		}
	}
}
