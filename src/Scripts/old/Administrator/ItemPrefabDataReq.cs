/*
 * Serializable naming rules for one gear type's sprites: the folder comes from the type, and each
 * SearchReq gives the prefix and suffix around a four-digit item number. getPrefabData turns one
 * number into gendered ItemPrefabData entries by loading textures and sprites from fixed positions
 * in reqs, so the order of reqs set in the inspector decides which file feeds which slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemPrefabDataReq
{
    public PrimaryType type;

    [Serializable]
    public class SearchReq
    {
        /// <summary>
        /// A file name is prefix + number + suffix, e.g. prefix "a_", number "0012" and suffix "_b"
        /// give "a_0012_b".
        /// </summary>
        public string prefix;
        public string suffix;
    }
    public SearchReq[] reqs;

    /// <summary>
    /// Resources path of this type's folder, e.g. "Gear/ChestArmor/" for chest armor.
    /// </summary>
    public string getSpritesPath()
    {
        return "Gear/" + type.ToString() + "/";
    }

    /// <summary>
    /// Returns two entries, female first and then male, for chest, feet, leg and glove armor, one
    /// genderless entry for back armor and an empty list for any other type. Resources.Load returns
    /// null for a missing file, so an absent asset leaves its slot null, while fewer reqs than a
    /// case reads throws IndexOutOfRangeException.
    /// </summary>
    public List<ItemPrefabData> getPrefabData(string number)
    {
        List<ItemPrefabData> all = new List<ItemPrefabData>();
        ItemPrefabData ipd = null;

        switch(type)
        {
            // Chest armor needs six reqs: even indices 0, 2 and 4 feed the female main, left and
            // right textures, and odd indices 1, 3 and 5 the male ones.
            case PrimaryType.ChestArmor:
                /////female
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[4].prefix + number + reqs[4].suffix);
                // The name joins type, number and gender suffix, e.g. "ChestArmor_0012_" followed
                // by getGenderSuffix.
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);

                /////male
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[5].prefix + number + reqs[5].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);
                break;
            // Feet armor needs four reqs: 0 and 2 give the female left and right textures, 1 and 3
            // the male ones; no main texture is set.
            case PrimaryType.FeetArmor:
                /////female
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);

                /////male
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);
                break;
            // Leg armor needs two reqs: 0 for the female main texture, 1 for the male one.
            case PrimaryType.LegArmor:
                /////female
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);

                /////male
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);
                break;
            // Glove armor needs eight reqs: female uses 0 and 4 for the left and right textures
            // and 2 and 6 for the left and right sprites, and male uses 1, 5, 3 and 7.
            case PrimaryType.GloveArmor:
                /////female
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[4].prefix + number + reqs[4].suffix);
                ipd.leftSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.rightSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[6].prefix + number + reqs[6].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);

                /////male
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[5].prefix + number + reqs[5].suffix);
                ipd.leftSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.rightSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[7].prefix + number + reqs[7].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                all.Add(ipd);
                break;
            // Back armor uses only reqs[0] and its prefix, with no suffix, and its name has no
            // gender part, e.g. "BackArmor_0012".
            case PrimaryType.BackArmor:
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.None;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number);
                ipd.name = ipd.type.ToString() + "_" + number;
                all.Add(ipd);
                break;
            // Other types give an empty list, so the manager adds nothing for them.
            default:
                break;
        }

        return all;
    }
}
