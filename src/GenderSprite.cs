/*
 * Keeps a male and a female sprite for the SpriteRenderer on the same object. The set methods copy
 * the renderer's current sprite into the matching field, and the apply methods write that field
 * back through applySprite.
 */
using UnityEngine;

public class GenderSprite : GenderSwitch
{
    public Sprite maleSprite;
    public Sprite femaleSprite;

    public override void applyMaleSpecific()
    {
        this.applySprite(this.maleSprite);
    }

    public override void applyFemaleSpecific()
    {
        this.applySprite(this.femaleSprite);
    }

    public override void setMaleSpecific()
    {
        this.maleSprite = this.GetComponent<SpriteRenderer>().sprite;
    }

    public override void setFemaleSpecific()
    {
        this.femaleSprite = this.GetComponent<SpriteRenderer>().sprite;
    }

    private void applySprite(Sprite sp)
    {
        SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sp;
    }
}
