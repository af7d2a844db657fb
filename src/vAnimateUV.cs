/*
 * Scrolls texture offsets by speed times frame time, applying the running offset to every listed
 * texture property each frame.
 */
using UnityEngine;

public class vAnimateUV : MonoBehaviour
{
    public Vector2 speed;
    public Renderer _renderer;
    public string[] textureParameters = new string[] {"_MainTex" };

    private Vector2 offSet;

    void Update()
    {
        offSet.x += speed.x * Time.deltaTime;
        offSet.y += speed.y * Time.deltaTime;

        for (int i = 0; i < textureParameters.Length; i++)
        {
            // Reading material rather than sharedMaterial gives this renderer its own material
            // copy.
            _renderer.material.SetTextureOffset(textureParameters[i], offSet);
        }
    }
}
