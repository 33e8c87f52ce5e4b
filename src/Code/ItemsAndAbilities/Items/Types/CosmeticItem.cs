/*
 * Describes a priced look item, such as a helmet, hairstyle, beard, face tattoo or wings. It
 * carries per-gender position and size, a colour and up to five ability bonuses. The constructor
 * fixes its properties; only ItemIndex and the bonus fields stay writable. The icon path is built
 * from the type, the file name and, for helmets and hairstyles, the current character's gender.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Newtonsoft.Json;

internal static class CosmeticTypeExtensions
{
    public static bool IsColorized(this CosmeticType type)
    {
        // Only face tattoos, hairstyles and beards count as colorized; every other type returns
        // false.
        if (type == CosmeticType.FaceTattoos || type == CosmeticType.HairStyle || type == CosmeticType.Beard)
        {
            return true;
        }
        return false;
    }
}

public class CosmeticItem
{

		#region Members
		public ObscuredInt ItemIndex;
		/// <summary>
		/// Each bonus slot holds an AbilityId as an int and defaults to 0 when the constructor is
		/// given none.
		/// </summary>
		public ObscuredInt Bonus1;
		public ObscuredInt Bonus2;
		public ObscuredInt Bonus3;
		public ObscuredInt Bonus4;
		public ObscuredInt Bonus5;

	
		#endregion Members
		#region ClassLife

    public CosmeticItem(int id, string name, ObscuredInt price, CosmeticType type,
            string filePath, float sizeModifier = 0, float femalesizeModifier = 0, Color? color = null, Vector3 malepos = new Vector3(), Vector3 femalepos = new Vector3(), bool hideInStore = false
            , int bonus1 = 0, int bonus2 = 0, int bonus3 = 0, int bonus4 = 0, int bonus5 = 0)
    {
        Name = name;
        Id = id;
        Price = price;
        Type = type;
        FilePath = filePath;
        SizeModifier = sizeModifier;
        HideInStore = hideInStore;
        FemaleSizeModifier = femalesizeModifier;
        MalePos = malepos;
        FemalePos = femalepos;
        // A null colour falls back to white, so ItemColor is never null after construction.
        if (color != null)
        {
            ItemColor = color;
        } else
        {
            ItemColor = Color.white;
        }
        Bonus1 = bonus1;
        Bonus2 = bonus2;
        Bonus3 = bonus3;
        Bonus4 = bonus4;
        Bonus5 = bonus5;
    }

    public bool HasBonus(AbilityId id)
    {
        int u = (int) id;
        // Each slot is compared as an int, so an AbilityId whose value is 0 would match any slot
        // left at the default 0.
        if ((int)Bonus1 == u || (int)Bonus2 == u || (int)Bonus3 == u || (int)Bonus4 == u || (int)Bonus5 == u)
        {
            return true;
        }
        return false;
    }

		#endregion ClassLife

		#region Accessors
	#endregion Accessors

		#region Properties

	public ObscuredInt Id { get; private set; }

        public ObscuredString Name { get; private set; }

        public ObscuredBool HideInStore { get; private set; }

        public ObscuredInt Price { get; private set; }

        public  ObscuredString FilePath { get; private set; }

        public CosmeticType Type { get; private set; }

        public Vector3 MalePos { get; private set; }

        public Vector3 FemalePos { get; private set; }

        public ObscuredFloat SizeModifier { get; private set; }

        public ObscuredFloat FemaleSizeModifier { get; private set; }

    public Color? ItemColor { get; private set; }

    #endregion Properties

    #region static Methods


    #endregion static Methods
    #region Methods
    public virtual Texture2D GetIconTexture()
    {
        return Resources.Load<Texture2D>(CreateFilePath(FilePath));
    }

    private string CreateFilePath(string filepath)
    {
        // For example, a female character's Helmet with file "7" gives "Gear/HeadArmor/head_7_f",
        // while a Beard with "7" gives "Beard/Beard_7". Types without a case give an empty path.
        switch (Type)
        {
            case CosmeticType.Wings:
            return "Gear/Wings/" + "wings_" + filepath;

            case CosmeticType.Helmet:              
                return "Gear/HeadArmor/" + "head_" + filepath + GenderString();

            case CosmeticType.HairStyle:
                return "CosmeticHair/" + "cosmetichair_" + filepath + GenderString();

            case CosmeticType.Beard:
                return "Beard/" + "Beard_" + filepath;
			
			case CosmeticType.FaceTattoos:
				return "makeup/" + "makeup_" + filepath;

            default:
                return string.Empty;
        }
    }

    private string GenderString()
    {
        // This reads the Character singleton at call time, so helmet and hairstyle icons follow
        // whichever gender is current when GetIconTexture runs.
        return Singleton<Character>.Instance.IsFemale ? "_f" : "_m";
    }

    public CosmeticItem setItemIndex(int index)
    {
        // Returns this so the index can be set inline right after construction.
        ItemIndex = index;
        return this;
    }
    #endregion Methods
}
