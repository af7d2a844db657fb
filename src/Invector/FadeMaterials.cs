/*
 * Serializable record pairing a renderer with its original materials, fade materials and original
 * alpha values.
 */
using UnityEngine;

namespace Invector
{
    [System.Serializable]
    public class FadeMaterials
    {
        public Renderer renderer;
        public Material[] originalMaterials;
        public Material[] fadeMaterials;
        public float[] originalAlpha;
    }
}
