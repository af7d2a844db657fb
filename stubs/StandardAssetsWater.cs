// Stands in for Unity Standard Assets' water base (UnityStandardAssets.Water), the component that
// Displace requires beside it.
using UnityEngine;

namespace UnityStandardAssets.Water
{
	public class WaterBase : MonoBehaviour { }
}
