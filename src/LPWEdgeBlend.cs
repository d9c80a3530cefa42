/*
 * Turns on depth-texture rendering for each camera about to draw this object while its material's
 * _EdgeBlend value exceeds 0.1, in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LPWEdgeBlend : MonoBehaviour
{
    public void OnWillRenderObject()
    {
        if (!enabled || !GetComponent<Renderer>())
        {
            return;
        }

        Material curMat = GetComponent<Renderer>().sharedMaterial;
        if (!curMat)
        {
            return;
        }

        Camera cameraA = Camera.current;
        if (!cameraA)
        {
            return;
        }

        if (!curMat.HasProperty("_EdgeBlend"))
        {
            return;
        }

        if (curMat.GetFloat("_EdgeBlend") > 0.1f)
        {
            // The flag is only added, never cleared here, so the camera keeps rendering depth
            // after _EdgeBlend drops.
            cameraA.depthTextureMode |= DepthTextureMode.Depth;
        }
    }
}
