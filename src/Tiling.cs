/*
 * Copies this object's renderer lightmap index and scale-offset into public fields each time the
 * editor draws gizmos, so the values show in the inspector.
 */
using UnityEngine;

public class Tiling : MonoBehaviour
{
    public int LightMapIndexNumber;
    public Vector4 LightMapOffset;
    private void OnDrawGizmos()
    {
        LightMapIndexNumber = this.gameObject.GetComponent<Renderer>().lightmapIndex;
        LightMapOffset = this.gameObject.GetComponent<Renderer>().lightmapScaleOffset;
    }

}
