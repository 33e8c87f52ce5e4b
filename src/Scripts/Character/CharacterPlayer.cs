using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Requests;
using JsonStuff;
using ItemDb;
using ItemDb.PersonalPotion;

public class CharacterPlayer : Singleton<Character> {
}
