/*
 * Keeps the global water displacement shader keywords in line with whether this component is
 * enabled. Because of ExecuteInEditMode, this also happens in the editor. The keywords are global,
 * so they affect every material that uses them.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    [RequireComponent(typeof (WaterBase))]
    public class Displace : MonoBehaviour
    {
        public void Awake()
        {
            // Awake applies the keyword pair for the current enabled state, so a disabled
            // component still sets the OFF keyword.
            if (enabled)
				OnEnable ();
			else
				OnDisable ();
        }

        public void OnEnable()
        {
            Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
        }

        public void OnDisable()
        {
            Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
        }
    }
}
