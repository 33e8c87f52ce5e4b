/*
 * Declares CharacterPlayer as an empty subclass of Singleton<Character>, adding no members of its
 * own.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Requests;

public class CharacterPlayer : Singleton<Character> {
}
