//Prerequisites: My dialog is open
//Responsibility: I am a answer to a dialog
using UnityEngine;

[System.Serializable]
public class DialogAnswer
{
    public string buttonAnswer;
    public int translationIdAnswer;
    /// <summary>
    /// This action always runs. type2 runs after it when not None, and DialogManager.DoDialog then
    /// returns the result of type2 alone.
    /// </summary>
    public DialogType type;
    public DialogType type2;
    [HideInInspector]
    public WorldObjectId TalkerId;
    [HideInInspector]
    public ShopArea shopArea;
    [TextArea]
    public string answerToGet;
    public int translationIdAnswerToGet;
    /// <summary>
    /// Meaning depends on the action: a world information id, a heal multiplier, a world event id,
    /// an ending choice, or an item pair together with data2.
    /// </summary>
    public int data;
    public int data2;
    public string stringdata;
    public EnemyEnum enemy;
    public int aniSeqJump;
    public int goToDialog;
    public QuestId questId;
    public int answerCost;
    public DialogRequirement requirement = new DialogRequirement();
}
