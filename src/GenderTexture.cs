/*
 * Keeps a male and a female main texture for the Renderer this component requires. The set methods
 * read the shared material's current texture, and the apply methods write the stored texture back
 * through applyTexture.
 */
using UnityEngine;

[RequireComponent(typeof (Renderer))]
public class GenderTexture : GenderSwitch
{
    public Texture maleTexture;
    public Texture femaleTexture;

    public override void applyMaleSpecific()
    {
        this.applyTexture(this.maleTexture);
    }

    public override void applyFemaleSpecific()
    {
        this.applyTexture(this.femaleTexture);
    }

    public override void setMaleSpecific()
    {
        this.maleTexture = this.GetComponent<Renderer>().sharedMaterial.mainTexture;
    }

    public override void setFemaleSpecific()
    {
        this.femaleTexture = this.GetComponent<Renderer>().sharedMaterial.mainTexture;
    }

    private void applyTexture(Texture t)
    {
        Renderer renderer = this.GetComponent<Renderer>();
        // The shared material is copied before the texture changes, so other renderers using the
        // original material keep their look. Each call makes a new material.
        Material material = new Material(renderer.sharedMaterial);
        material.mainTexture = t;
        renderer.sharedMaterial = material;
    }
}
