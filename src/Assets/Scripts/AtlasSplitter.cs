using UnityEngine;

// Marks a part of a world part whose sprites TexturePackager packs into an atlas of their own, named by the tag.
public class AtlasSplitter : MonoBehaviour
{
    public SplittingTag SplittingTag;
}
