// Stand-in for Medvedya's SpriteDeformerAnimation (Sprite Deformer Tools, Medvedya.SpriteDeformerTools): inert, keeps its sprite.
using UnityEngine;

namespace Medvedya.SpriteDeformerTools
{
	public class SpriteDeformerAnimation : MonoBehaviour
	{
		public Sprite sprite;
	}
}
