/*
 * Carries one PVP turn: the list of battle commands, the id of the player who moves next, an
 * outcome string and a per-turn seed.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class PVPTurnMessage
{
    public string nextPlayerID;

    public List<PVPBattleCommand> actions;

    public string outcome;

    public long turnSeed;
}
