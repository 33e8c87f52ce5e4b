/*
 * Holds the sorting data that TexturePackager.SetSortingOrder reads. At runtime only characters
 * stay enabled, and each frame they recompute every listed renderer's order from their collider's
 * top edge, with the shadow one step behind.
 */
using UnityEngine;

public class WorldObject : MonoBehaviour
{
    public bool IsCharacter;

    public bool IgnoreZSorting;

    public bool HasShadow;

    public Renderer[] renderers;

    public Collider2D boundsCollider;

    public ParticleSystem connectedParticleSystem;

    public int particleSystemOrderOffset;

    public SpriteRenderer characterShadow;

    void Update()
    {

        if (this.IsCharacter)
        {
            // Uses the same formula as the packager: a top of 2.5 gives -250, renderers get 84750
            // and the shadow 84749.
            int y = (int)(this.boundsCollider.bounds.max.y * 100) * -1;
            int z = y + 85000;
            this.characterShadow.sortingOrder = z - 1;

            for (int i = 0; i < this.renderers.Length; i++)
            {
                this.renderers[i].sortingOrder = z;
            }
        }
    }

    void OnEnable()
    {
        if (this.connectedParticleSystem != null)
        {
            ParticleSystemRenderer psr = this.connectedParticleSystem.GetComponent<ParticleSystemRenderer>();
            psr.sortingOrder = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder + this.particleSystemOrderOffset;
        }

        // Non-characters disable themselves right after aligning their particles, so their Update
        // never runs.
        if (IsCharacter == false)
        {
            this.enabled = false;
        }
    }
}
