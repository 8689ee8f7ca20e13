/*
 * Sets the _ImageAlpha float on the Image's material to imageAlpha times a factor, which follows
 * the CanvasGroup's alpha when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskShaderSupportScript : MonoBehaviour {
	private Image m_Image;
	private Material m_Material;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	[Range(0f, 1f)]
	private float imageAlpha = 1f;

	private float imageAlphaFactor = 1f;

	private void OnEnable() {
		ImageAlphaFactor = 1f;
	}

	public float ImageAlphaFactor {
		get { return imageAlphaFactor; }
		set {
			imageAlphaFactor = value;
			// On first use the Image's material is copied and the copy assigned, so later writes
			// go to that copy.
			if (m_Material == null) {
				m_Image = gameObject.GetComponent<Image>();
				m_Material = m_Image.material;
				Material newMaterial = new Material(m_Material);
				m_Image.material = newMaterial;
				m_Material = m_Image.material;
			}


			m_Material.SetFloat("_ImageAlpha", imageAlpha * imageAlphaFactor);
		}
	}

	private void Update() {
		// Updates only when the group alpha differs by more than 0.01, avoiding a material write
		// every frame.
		if (canvasGroup != null && Mathf.Abs(imageAlphaFactor - canvasGroup.alpha) > 0.01d){
			ImageAlphaFactor = canvasGroup.alpha;
		}
	}
}
