using UnityEngine;

// The floating texts of a fight (damage, dodge, block, effects): a label at the anchor that rises and is gone after a while.
public class InBattleText : MonoSingleton<InBattleText>
{
    public string dodgeText = "DODGE!";
    public string blockText = "BLOCK!";
    public float riseSpeed = 1f;
    public float lifeTime = 1.5f;

    private CreatureController player;

    public void InitBattleText(CreatureController player, CreatureController opponent)
    {
        this.player = player;
    }

    public UILabel CreateText(string text, Transform anchor)
    {
        GameObject go = new GameObject("InBattleText");
        go.transform.SetParent(transform, false);
        go.transform.position = anchor != null ? anchor.position : transform.position;
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        Destroy(go, lifeTime);
        return label;
    }

    public UILabel CreateTextAtPlayerPosition(string text)
    {
        return CreateText(text, player != null ? player.defaultMessageAnchor : null);
    }

    void Update()
    {
        foreach (Transform child in transform)
        {
            child.position += Vector3.up * riseSpeed * Time.deltaTime;
        }
    }
}
