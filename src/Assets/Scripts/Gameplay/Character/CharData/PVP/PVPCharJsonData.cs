/*
 * Holds a full serializable snapshot of a character's progress and appearance for PVP.
 * fromCharacter reads it from a live Character, while PVPMatch fills it by deserializing JSON from
 * the challenge's script data. Enum values are stored as ints, and skills, abilities, equipment
 * and cosmetics are stored as int-to-int dictionaries taken from the character's managers.
 */
using System.Collections.Generic;

[System.Serializable]
public class PVPCharJsonData
{
    public string _id;

    public int level;

    public int gold;

    public int shards;

    public string onlineName;

    public string characterName;

    public string title;

    public bool isFemale;

    public string skinColor;

    public string hairColor;

    public string eyeColor;

    public int hairStyle;

    public bool hideHelmet;

    public int faceComplexion;

    public int faceEyes;

    public int faceNose;

    public int faceLips;

    public int lineage;

    public int conjureDamageType;

    /// <summary>
    /// Initialized to empty so the collections are never null on a fresh instance; fromCharacter
    /// replaces each with the dictionary its manager returns.
    /// </summary>
    public Dictionary<int, int> skillList = new Dictionary<int, int>();

    public Dictionary<int, int> abilitiesList = new Dictionary<int, int>();

    public Dictionary<int, int> equippedItems = new Dictionary<int, int>();

    public Dictionary<int, int> upgradedItems = new Dictionary<int, int>();

    public Dictionary<int, int> qualityItems = new Dictionary<int, int>();

    public Dictionary<int, int> equippedCosmetics = new Dictionary<int, int>();

    public int resetCount = 0;

    public string startDate;

    public List<string> redeemCodes = new List<string>();

    /// <summary>
    /// Builds a snapshot from the character's current values; _id is not set here and stays null.
    /// </summary>
    public static PVPCharJsonData fromCharacter(Character character)
    {
        return new PVPCharJsonData
        {
            level = character.Level,
            gold = character.Gold,
            shards = character.DarkShards,
            characterName = character.Name,
            onlineName = character.MPName,
            title = character.Title,
            isFemale = character.IsFemale,
            skinColor = character.SkinColor,
            hairColor = character.HairColor,
            eyeColor = character.EyeColor,
            hairStyle = character.HairStyle,
            hideHelmet = character.HideHelmet,
            faceComplexion = character.FaceComplexion,
            faceEyes = character.FaceEyes,
            faceNose = character.FaceNose,
            faceLips = character.FaceLips,
            lineage = (int)character.Lineage,
            conjureDamageType = (int)character.ConjureDamageType,
            startDate = H.MillisToDateTime(character.StartDate).ToString("MM/dd/yyyy H:mm"),
            redeemCodes = character.getRedeemCodesList(),
            skillList = character.skillManager.GetSkillListAsPersistenceData(),
            abilitiesList = character.abilityManager.GetAbilitiesListAsPersistenceData(),
            equippedItems = character.characterEquipment.GetAllEquippedItemsForPersistence(),
            upgradedItems = character.characterEquipment.GetAllUpgradedItemsForPersistence(),
            qualityItems = character.characterEquipment.GetAllItemQualityItemsForPersistence(),
            equippedCosmetics = character.characterEquipment.GetAllEquippedCosmeticItemsForPersistence(),
            resetCount = (int)character.ResetCount
        };
    }
}
