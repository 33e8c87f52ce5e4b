/*
 * Fills one chat-list row from a ChatMessageDTO. setupRow stores the DTO and the OnlineManager,
 * links the row's drag to the manager's scroll view, and builds the name, time, message, badge and
 * skull visuals. playerClicked later relies on the stored DTO and manager, so setupRow must run
 * first.
 */
using UnityEngine;
using System;

public class ChatEntryRow : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel dateLabel;
	public UILabel messageLabel;
	public UITable uiTable;
	public UISprite badge;
	public UISprite skull;

	public GameObject hasPreviewSprite;
	public ChatMessageDTO chatMessageDTO;
	OnlineManager onlineManager;
	public UIDragScrollView uIDragScrollView;
	public void setupRow(ChatMessageDTO chatMessageDTO, OnlineManager chatManager)
	{
		onlineManager = chatManager;
		this.chatMessageDTO = chatMessageDTO;
		uIDragScrollView.scrollView = chatManager.scrollView;

		String title = chatMessageDTO.playerTitle != null ? chatMessageDTO.playerTitle : null;
		if(chatMessageDTO.playerTitle != null){
			if(chatMessageDTO.playerTitle.Equals("Dev")){
				title = "[" + H.ColorToHex(chatManager.DevColor) + "]" + title + "[-]";
			}else if(chatMessageDTO.playerTitle.Equals("Admin")){
				title = "[" + H.ColorToHex(chatManager.AdminColor) + "]" + title + "[-]";
			}
		}
		nameLabel.text = (title != null ? "[" + title + "] " : string.Empty) + chatMessageDTO.playerName;

		// The timestamp is shown as a 24-hour clock time in the device's local zone.
		String localTime = chatMessageDTO.timestamp.ToLocalTime().ToString("HH:mm");
		dateLabel.text = localTime;

		hasPreviewSprite.SetActive(chatMessageDTO.hasPVPCharJsonData);

		messageLabel.text = chatMessageDTO.message;

		// A supporter tier wraps the whole name label, title included, in a second color tag. Any
		// other tier clears the badge.
		switch (chatMessageDTO.supporterType) {
			case SupportType.Supporter:
				badge.spriteName = "badge_supporter";
				nameLabel.text = "[" + H.ColorToHex(chatManager.SupporterColor) + "]" + nameLabel.text + "[-]";
				break;
			case SupportType.Patron:
				badge.spriteName = "badge_patron";
				nameLabel.text = "[" + H.ColorToHex(chatManager.PatronColor) + "]" + nameLabel.text + "[-]";
				break;
			case SupportType.Guardian:
				badge.spriteName = "badge_guardian";
				nameLabel.text = "[" + H.ColorToHex(chatManager.GuardianColor) + "]" + nameLabel.text + "[-]";
				break;
			default:
				badge.spriteName = string.Empty;
				break;
		}

		skull.spriteName = H.GetSkulleNameFromIndex(chatMessageDTO.skullIndex);
	}

	/// <summary>
	/// The click is forwarded only when the message carries PVP character data.
	/// </summary>
	public void playerClicked()
	{
		H.print("playerclicked!!");
		if(chatMessageDTO.hasPVPCharJsonData){
			onlineManager.previewPlayerClicked(chatMessageDTO);
		}
	}
}
