using UnityEngine;

// A sprite whose texture was packed smaller into its atlas: scaled by the factor to keep its size in the world.
// TexturePackager.SetOriginalTexture sets the scale back to one when the original texture returns.
public class AtlasTextureResizer : MonoBehaviour
{
    public float resizeFactor = 1f;

    void Awake()
    {
        transform.localScale = Vector3.one * resizeFactor;
    }
}
