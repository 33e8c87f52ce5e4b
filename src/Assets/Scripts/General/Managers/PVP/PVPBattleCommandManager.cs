/*
 * Singleton component that lists, for the player and for the opponent, which UIButton belongs to
 * each PVP battle command; the arrays are serializable so they can be set up in the inspector.
 */
using UnityEngine;

public class PVPBattleCommandManager : MonoSingleton<PVPBattleCommandManager>
{
    public PVPBattleCommandConnection[] playerCommands;
    public PVPBattleCommandConnection[] opponentCommands;

    [System.Serializable]
    public struct PVPBattleCommandConnection
    {
        public PVPBattleCommand command;
        public UIButton button;
    }
}
