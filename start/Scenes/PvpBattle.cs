// BattleScene's PVP part: BattleControllerPVP beside the single-player controller (switched on when a PVP match waits),
// the opponent (a second fighter with its hands and abilities, hidden until then), the PVP command table that names the
// button each command presses on either side, the turn timer, the forfeit button and the two entry infos.
using System;
using System.Linq;
using Puppet2D;
using UnityEngine;
using Connection = PVPBattleCommandManager.PVPBattleCommandConnection;

public static partial class SceneTable
{
	static void PvpBattle(BattleControllerSingleplayer bc, Type[] acts)
	{
		GameObject controller = bc.gameObject;
		var pvp = controller.AddComponent<BattleControllerPVP>();
		pvp.enabled = false;
		pvp.follow2DEnemy = Widget<Follow2D>(controller, "follow2DEnemy");
		pvp.timeLeftLabel = Widget<UILabel>(controller, "timeLeftLabel");
		pvp.forfeitPVPButton = Widget<UIButton>(controller, "forfeitPVPButton");
		pvp.playerEntryInfo = Host.Child(controller, "playerEntryInfo", typeof(PVPPlayerEntryInfo)).GetComponent<PVPPlayerEntryInfo>();
		pvp.opponentEntryInfo = Host.Child(controller, "opponentEntryInfo", typeof(PVPPlayerEntryInfo)).GetComponent<PVPPlayerEntryInfo>();
		(pvp.playerController, pvp.gui, pvp.oteManager, pvp.owaeManager, pvp.playerActsGameObjectParent, pvp.goButton, pvp.forfeitButton, pvp.playerAbilityButtons)
			= (bc.playerController, bc.gui, bc.oteManager, bc.owaeManager, bc.playerActsGameObjectParent, bc.goButton, bc.forfeitButton, bc.playerAbilityButtons);
		Host.Inactive(pvp.forfeitPVPButton);
		pvp.forfeitPVPButton.onClick.Add(new EventDelegate(pvp.forfeitClicked));
		foreach (PVPPlayerEntryInfo info in new[] { pvp.playerEntryInfo, pvp.opponentEntryInfo }) Host.Inactive(info);
		Host.Inactive(pvp.timeLeftLabel);
		var anchors = GlobalAnchorManager.Instance;
		anchors.enemyPVPStartPosition.position = anchors.enemyStartPosition.position;

		// The opponent: as the player, facing it, with its own (unseen) hands and ability acts.
		GameObject opponent = Host.Inactive(Host.SceneObject("Opponent"));
		foreach (Type t in new[] { typeof(PlayerController), typeof(CharacterAnimationController), typeof(CharacterAppearanceController), typeof(GenderMainSwitch),
			typeof(Animator), typeof(Rigidbody2D), typeof(Puppet2D_GlobalControl) }) Host.Fill(opponent.AddComponent(t));
		opponent.transform.position = anchors.enemyPVPStartPosition.position;
		opponent.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Player");
		var oc = opponent.GetComponent<PlayerController>();
		(oc.creatureTransform, oc.characterAnimationController, oc.characterAppearanceController) = (opponent.transform, opponent.GetComponent<CharacterAnimationController>(), opponent.GetComponent<CharacterAppearanceController>());
		oc.frontAnchor.localPosition = new Vector3(-1.5f, 0f, 0f);
		oc.backAnchor.localPosition = new Vector3(1.5f, 0f, 0f);
		oc.defaultMessageAnchor.localPosition = new Vector3(0f, 2f, 0f);
		oc.strikeButton.name = "opponentStrikeButton";
		oc.dualStrikeButton.name = "opponentDualStrikeButton";
		var animation = oc.characterAnimationController;
		(animation.playerTransform, animation.runToEnemySpeed) = (opponent.transform, 0.5f);
		CharacterAppearanceController appearance = oc.characterAppearanceController;
		appearance.leftHandCharacterActions = animation.leftHandCharacterActions = Widget<HandHeldGUIElements>(opponent, "LeftHandActions");
		appearance.rightHandCharacterActions = animation.rightHandCharacterActions = Widget<HandHeldGUIElements>(opponent, "RightHandActions");
		appearance.leftHandCharacterActions.inHand = HeldInHand.Left;
		Hands(opponent, appearance, animation);
		bc.opponentGameobject = opponent;
		pvp.opponentController = oc;
		pvp.opponentActsGameObjectParent = Host.Child(opponent, "Abilities");
		pvp.opponentAbilityButtons = AbilityButtons(pvp.opponentActsGameObjectParent, acts);

		// The command table: each command presses a button of its side; a hand's weapon actions are the hand's named buttons.
		var commands = Widget<PVPBattleCommandManager>(controller, "PVPBattleCommandManager");
		pvp.pvpBattleCommandManager = commands;
		var opponentGo = Widget<UIButton>(opponent, "GoButton");
		opponentGo.onClick.Add(new EventDelegate(pvp.opponentGoPressed));
		Func<PlayerController, UIButton[], UIButton, Connection[]> side = (pc, abilities, go) =>
		{
			HandHeldGUIElements left = pc.characterAppearanceController.leftHandCharacterActions, right = pc.characterAppearanceController.rightHandCharacterActions;
			var list = new[] { (PVPBattleCommand.STRIKE, pc.strikeButton), (PVPBattleCommand.DUAL_STRIKE, pc.dualStrikeButton), (PVPBattleCommand.GO, go) }.ToList();
			foreach (var (hand, name) in new[] { (right, "RIGHT"), (left, "LEFT") })
				for (int i = 1; i <= 2; i++)
					list.Add(((PVPBattleCommand)Enum.Parse(typeof(PVPBattleCommand), "HH_" + name + "_" + i), Widget<UIButton>(hand, "HH_" + name + "_" + i)));
			foreach (UIButton b in abilities)
				list.Add(((PVPBattleCommand)Enum.Parse(typeof(PVPBattleCommand), "ABILITY_" + b.name.Replace("BatSwarm", "Bat_Swarm").ToUpperInvariant()), b));
			return list.Select(c => new Connection { command = c.Item1, button = c.Item2 }).ToArray();
		};
		commands.playerCommands = side(bc.playerController, bc.playerAbilityButtons, bc.goButton);
		commands.opponentCommands = side(oc, pvp.opponentAbilityButtons, opponentGo);
	}
}
