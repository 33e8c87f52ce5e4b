/*
 * Reacts to the character entering or leaving a world part. On entry it records the visit and
 * updates the current part; once the character has moved and been placed, it also saves, shows an
 * entry message and runs quest checks. Leaving resets the current part to InTheWild and shows an
 * exit message. Two flags, each cleared by an Invoke five seconds later, stop repeated crossings
 * from re-triggering within that window.
 */
using UnityEngine;

/// <summary>
/// The members reuse WorldPartId values, so casting between the two enums keeps the same id.
/// </summary>
public enum TravelRestrictedMaps
{
    DeepPeak = WorldPartId.DeepPeak,
    FortuneHill = WorldPartId.FortuneHill,
    BreezePeak = WorldPartId.BreezePeak,
    DeathValley = WorldPartId.DeathValley
}

public class WorldPartCollision : MonoBehaviour
{
    private bool blockEntredWorldPart;
    private bool blockExitWorldPart;

    public WorldPartId worldPartId;

    public string WorldPartName;

    public GameObject deathTravelPoint;

    internal void OnEnterWorldPart()
    {
        Character.Instance.AddPlaceVisited(this.worldPartId);

        // The second argument is true only when this part has a death travel point and the
        // character has already moved.
        if (this.deathTravelPoint != null && CharacterMovement.Instance.HaveMoved)
        {
            CharacterMovement.Instance.SetCurrentWorldPartId(this.worldPartId, true);
        }
        else
        {
            CharacterMovement.Instance.SetCurrentWorldPartId(this.worldPartId, false);
        }

        // Everything below is skipped before the character has moved or been placed, as at load,
        // and for repeated entries within the five-second block.
        if (this.blockEntredWorldPart || !CharacterMovement.Instance.HaveMoved || !GameInitilizer.Instance.IsCharacterPlaced)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.WorldPartName))
        {
            // Saving and the message happen only for named parts; the block and quest check below
            // also run for unnamed ones.
            PersistenceManager.SaveData(null, false);
            this.ShowEntredWorldPartMessage(this.worldPartId);
        }

        this.blockEntredWorldPart = true;
		// Invoke finds the method by its name string, so renaming ResetBlockEntredWorldPartMessage
		// stops the flag from resetting.
		this.Invoke("ResetBlockEntredWorldPartMessage", 5f);

        QuestCheck check = new QuestCheck();
        check.worldPartId = this.worldPartId;
		QuestManager.Instance.QuestFinsihedCheckMany(check, false);
    }

    private void ResetBlockEntredWorldPartMessage()
    {
        this.blockEntredWorldPart = false;
    }

    private void ResetBlockExitWorldPartMessage()
    {
        this.blockExitWorldPart = false;
    }

    private void ShowEntredWorldPartMessage(WorldPartId id)
    {
        // Parts listed in BrewToggleButton.craftingAreas also announce that crafting is enabled.
        if (BrewToggleButton.craftingAreas.ContainsKey(id))
        {
            HUDMessageQueue.Instance.AddMessage("Entered " + this.WorldPartName + " \nCrafting enabled!", HudMessageType.EnterCity);
        }
        else
        {
            HUDMessageQueue.Instance.AddMessage("Entered " + this.WorldPartName, HudMessageType.EnterCity);
        }
    }

    internal void OnExitWorldPart()
    {
        // The current part is reset on every exit, even while the exit message is blocked.
        CharacterMovement.Instance.SetCurrentWorldPartId(WorldPartId.InTheWild, false);

        if (!this.blockExitWorldPart)
        {
            this.blockExitWorldPart = true;

            HUDMessageQueue.Instance.AddMessage("Exited " + this.WorldPartName, HudMessageType.EnterCity);
            this.Invoke("ResetBlockExitWorldPartMessage", 5f);
        }
    }
}
