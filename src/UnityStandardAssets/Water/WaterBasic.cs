/*
 * Scrolls the water material's wave offset every frame, in the editor as well, using the
 * material's WaveSpeed vector and _WaveScale. If there is no renderer or material, the frame is
 * skipped.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        void Update()
        {
            var mr = GetComponent<Renderer>();
            if (!mr)
                return;
            // Writing to the shared material changes every renderer that uses it.
            var mat = mr.sharedMaterial;
            if (!mat)
                return;

            var v = mat.GetVector("WaveSpeed");
            var scale = mat.GetFloat("_WaveScale");

            var t = (Time.time/20.0f);
            var offsetClamped = v*(t * scale);
            // Each component wraps into [0, 1). For example, a speed of 1, a scale of 1 and 50 s
            // of time give t = 2.5, which wraps to 0.5.
            offsetClamped = new Vector4(Mathf.Repeat(offsetClamped.x, 1.0f), Mathf.Repeat(offsetClamped.y, 1.0f), Mathf.Repeat(offsetClamped.z, 1.0f), Mathf.Repeat(offsetClamped.w, 1.0f));
            mat.SetVector( "_WaveOffset",  offsetClamped);
        }
    }
}
