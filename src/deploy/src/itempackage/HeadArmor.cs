/*
 * Item subtype that marks itself as head armor and leaves wearing to the base Item.
 */
using UnityEngine;

    public class HeadArmor : Item
    {
        public HeadArmor() {
            this.PrimaryType = PrimaryType.HeadArmor;
        }

        public override void wear(CharacterAppearanceController cac)
        {
            base.wear(cac);
        }

    }
