// Stands in for UGUI MiniMap's map item: a component that marks its object on the minimap, which
// LevelManager switches on.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour { }
