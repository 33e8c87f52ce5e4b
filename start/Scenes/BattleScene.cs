// BattleScene: the fight. The battle controller (with the effect managers), the player (its animation, appearance and
// two hands), the enemy's container, BattleGui (health bars, the weapon and ability tabs, the queue), the ability
// buttons, the marks of the effects over turns, InBattleText, the anchors, FX, tutorials, the background, BasicUI.
using System;
using Puppet2D;
using UnityEngine;

public static partial class SceneTable
{
	[Scene("BattleScene")]
	static void BattleScene()
	{
		BasicUIRoot();
		// Played by itself in the editor: the game with its items, and a match as the server starts it (the injector's mock).
		if (Application.isEditor)
		{
			GameInitilizerWithItems();
			Host.SceneObject("PVPMockDataInjector", typeof(PVPMockDataInjector)).GetComponent<PVPMockDataInjector>().matchStartedJSON = new TextAsset(
				"{\"challengerId\":\"rival\",\"challengedId\":\"me\",\"random_seed\":4242," +
				"\"challengerCharData\":{\"_id\":\"rival\",\"level\":7,\"onlineName\":\"Rival\",\"characterName\":\"Rival\",\"pvpRank\":3}," +
				"\"challengedCharData\":{\"_id\":\"me\",\"level\":5,\"onlineName\":\"Tester\",\"characterName\":\"The tester\",\"pvpRank\":4}," +
				"\"challengerCharJsonData\":{\"level\":7,\"onlineName\":\"Rival\",\"characterName\":\"Rival\",\"equippedItems\":{\"6\":5}}," +
				"\"challengedCharJsonData\":{\"level\":5,\"onlineName\":\"Tester\",\"characterName\":\"The tester\"}}");
		}
		Host.SceneObject("BattleBackgroundManager", typeof(BattleBackgroundManager)).GetComponent<BattleBackgroundManager>().loadDynamically = true;
		var anchors = Host.SceneObject("GlobalAnchorManager", typeof(GlobalAnchorManager)).GetComponent<GlobalAnchorManager>();
		anchors.playerStartPosition.position = new Vector3(-3f, 0f, 0f);
		anchors.enemyStartPosition.position = new Vector3(3f, 0f, 0f);
		Host.SceneObject("FXManager", typeof(FXManager));
		Host.SceneObject("TutorialManager", typeof(TutorialManager));
		Host.SceneObject("InBattleText", typeof(InBattleText));

		// The marks of the effects over turns beside a creature's health, one prefab an ability: its turns-left label.
		foreach (AbilityId id in Enum.GetValues(typeof(AbilityId)))
		{
			var mark = new GameObject("mark");
			var element = mark.AddComponent<OverTimeEffectElement>();
			element.ability = id;
			element.turnsLeftLabel = Widget<UILabel>(mark, "turnsLeft");
			Host.Asset("OverTimeEffectElement" + id, mark);
		}

		// The GUI: health bars (each with its "healthbar" sprite), the weapon and ability tabs, the queue.
		var gui = Host.SceneObject("BattleGui", typeof(BattleGui)).GetComponent<BattleGui>();
		foreach (UISlider s in new[] { gui.playerHealthSlider, gui.opponentHealthSlider }) Widget<UISprite>(s, "healthbar");
		Host.Inactive(gui.comboLabelGameObject);
		Host.Inactive(gui.bigMessageLabelGameObject);
		GameObject weaponActs = Host.Child(gui.weaponActionsMenu, "WeaponActions");
		GameObject abilities = Host.Child(gui.weaponActionsMenu, "Abilities");
		var abilitiesButton = Widget<UIButton>(gui.weaponActionsMenu, "abilitiesButton");
		gui.skillsbuttons = new[] { new SkillsButton { button = gui.weaponButton, childButtons = weaponActs }, new SkillsButton { button = abilitiesButton, childButtons = abilities } };
		foreach (SkillsButton tab in gui.skillsbuttons) tab.button.onClick.Add(new EventDelegate(() => gui.skillsButtonClicked(tab.button)));
		var left = Widget<HandHeldGUIElements>(weaponActs, "LeftHand");
		var right = Widget<HandHeldGUIElements>(weaponActs, "RightHand");
		left.inHand = HeldInHand.Left;
		gui.leftHandGUI = left;
		gui.rightHandGUI = right;

		// The player: at its start anchor, with its front and back anchors, two hands holding their weapons.
		GameObject player = Host.SceneObject("Player", typeof(PlayerController), typeof(CharacterAnimationController), typeof(CharacterAppearanceController),
			typeof(CharacterAppearenceActivator), typeof(GenderMainSwitch), typeof(Animator), typeof(Rigidbody2D), typeof(Puppet2D_GlobalControl));
		player.transform.position = anchors.playerStartPosition.position;
		player.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Player");
		var pc = player.GetComponent<PlayerController>();
		pc.creatureTransform = player.transform;
		pc.frontAnchor.localPosition = new Vector3(1.5f, 0f, 0f);
		pc.backAnchor.localPosition = new Vector3(-1.5f, 0f, 0f);
		pc.defaultMessageAnchor.localPosition = new Vector3(0f, 2f, 0f);
		var animation = player.GetComponent<CharacterAnimationController>();
		var appearance = player.GetComponent<CharacterAppearanceController>();
		animation.playerTransform = player.transform;
		animation.runToEnemySpeed = 0.5f;
		appearance.leftHandCharacterActions = animation.leftHandCharacterActions = left;
		appearance.rightHandCharacterActions = animation.rightHandCharacterActions = right;
		Hands(player, appearance, animation);

		// The controller: its effect managers, the enemy's container, and a button for each ability (name and cost labels).
		GameObject controller = Host.SceneObject("BattleController", typeof(BattleControllerSingleplayer), typeof(OverTurnsEffectManager), typeof(OverWeaponActionsEffectManager));
		var bc = controller.GetComponent<BattleControllerSingleplayer>();
		bc.enemyContainerTransform = Host.SceneObject("EnemyContainer").transform;
		bc.playerActsGameObjectParent = abilities;
		Type[] acts = { typeof(Conjure), typeof(Bite), typeof(Fracture), typeof(Petrify), typeof(Fortify), typeof(Sharpen), typeof(BatSwarm), typeof(Backstab) };
		bc.playerAbilityButtons = AbilityButtons(abilities, acts);
		PvpBattle(bc, acts);
	}

	// A fighter's two hands (the player's, the PVP opponent's), each holding its weapon, which its animation moves.
	static void Hands(GameObject fighter, CharacterAppearanceController appearance, CharacterAnimationController animation)
	{
		appearance.leftHand = Host.Child(fighter, "LeftHand", typeof(CharacterHand)).GetComponent<CharacterHand>();
		appearance.rightHand = Host.Child(fighter, "RightHand", typeof(CharacterHand)).GetComponent<CharacterHand>();
		appearance.leftHand.inHand = HeldInHand.Left;
		appearance.rightHand.inHand = HeldInHand.Right;
		animation.characterHands = new[] { appearance.leftHand, appearance.rightHand };
	}

	// A fighter's button for each ability act, under `parent`, with its name and cost labels.
	static UIButton[] AbilityButtons(GameObject parent, Type[] acts)
	{
		return Array.ConvertAll(acts, t =>
		{
			UIButton b = Widget<UIButton>(parent, t.Name);
			b.gameObject.AddComponent(t);
			Widget<UILabel>(b, "name");
			Widget<UILabel>(b, "cost");
			return b;
		});
	}
}
