/*
 * Handles the settings menu. Start loads the saved sound setting into the music toggle, hides the
 * admin button and shows the active language. The Toogle methods apply and save each setting when
 * its UI control changes. Unstuck lets the player, at most once per hour, fade out, be moved to
 * their death position and take a death penalty. The time of the last use is kept in
 * ObscuredPrefs.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MenuView : View
{
    public UIToggle FxToogle;
    public UIToggle MusicToggle;
    public UIToggle ChatGlobalToggle;
    public UIToggle ChatMentionToggle;

    public GameObject AdminButton;
    public UILabel selectedLangueage;
    public UIPopupList popUpList;

    public void Start()
    {
        bool soundOn = H.getSoundSetting();
        // A missing music toggle is treated as a setup error and throws rather than being skipped.
        if (MusicToggle != null)
            MusicToggle.startsActive = soundOn;
        else
            throw new Exception("MusicToggle is null!");

        if (AdminButton != null)
            AdminButton.SetActive(false);

        selectedLangueage.text = LanguageManager.ActiveLanguage.ToString();

    }
    public void ToogleLanguage()
    {
        // The label shows the raw list entry, while a "(Beta)" suffix is stripped before parsing,
        // so "X (Beta)" parses as X.
        selectedLangueage.text = popUpList.value.ToString();
        Language lang = H.ParseEnum<Language>(popUpList.value.Replace("(Beta)", string.Empty).Trim());
        LanguageManager.SetActiveLanguage(lang);
    }

    public void ToogleFx()
    {
    }

    public void ToogleMusic()
    {
        // Applies the sound setting right away and also saves it.
        bool soundOn = MusicToggle.value;
        H.print("ToogleMusic: " + soundOn);
        H.SetSoundOnOrOff(soundOn);
        H.setSoundSetting(soundOn);
    }

    public void ToogleChatGlobalNotifs()
    {
        bool notifOn = ChatGlobalToggle.value;
        H.print("ChatGlobalToggle: " + notifOn);
        // Only saves the setting; nothing else is applied here.
        H.setChatGlobalSetting(notifOn);
    }

    public void ToogleChatMentionNotifs()
    {
        bool notifOn = ChatMentionToggle.value;
        H.print("ChatMentionToggle: " + notifOn);
        H.setChatMentionSetting(notifOn);
    }

    public void gamePediaClicked()
    {
        // Opens a fixed external web page in the system browser.
        Application.OpenURL("https://vampiresfallorigins.gamepedia.com");
    }

    public void Unstuck() //1 Hour timeout implemented
    {
        ObscuredString prefsKey = "Unstuck"; //Date time key
        ObscuredInt minutesToWaitInBetween = 60; //Minutes between check

        //Has checked, check time
        if (ObscuredPrefs.HasKey(prefsKey))
        {
            // The saved value is the DateTime.Now ticks from the last confirmed use.
            long lastCheckTimestamp = ObscuredPrefs.GetLong(prefsKey);

            //C# ticks to DateTime
            DateTime dtNow = DateTime.Now; //Current time
            DateTime dtLastCheck = new DateTime(lastCheckTimestamp); //Last check
            dtLastCheck = dtLastCheck.AddMinutes((int)minutesToWaitInBetween); //Add wait time

            TimeSpan difference = dtLastCheck - dtNow; //difference time last check wait time - current time
            // Truncated to whole minutes. With the last use at 10:00 and now 10:30, 30 minutes
            // remain and the use is blocked. At 10:59:30, 0.5 minutes remain, which becomes 0 and
            // allows a new use.
            int diffrenceMinutes = (int)difference.TotalMinutes; //difference of minutes between them

            if (diffrenceMinutes > 0) //Wait time not over yet?
            {
                ConfirmPopUp confirmData = new ConfirmPopUp();
                confirmData.text = "You have to wait 1 hour from last use before you can use Unstuck again.";
                confirmData.OnConfirm = delegate
                {
                    ViewManager.Instance.HideAllViews();
                };
                ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmData);
                return;
            }
        }

        ConfirmPopUp confirmData2 = new ConfirmPopUp();
        confirmData2.text = "This will kill you and return you to last visitied place. Continue?";
        // The timestamp is saved only when the player confirms, not when the popup opens.
        confirmData2.OnConfirm = delegate
        {
            BasicUI.Instance.showBlack();
            BasicUI.Instance.startFadeToBlack(1f);
            ViewManager.Instance.HideAllViews();
            // Move runs after the 1-second fade to black, and ResetAfterMove fades back and
            // applies the death penalty 15 seconds in. Invoke uses method names, so renaming
            // either method breaks these calls silently.
            Invoke("Move", 1.2f);
            Invoke("ResetAfterMove", 15f);
            ObscuredPrefs.SetLong(prefsKey, DateTime.Now.Ticks);
        };
        confirmData2.OnDecline = delegate
        {
            ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
        };

        ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmData2);
    }

    void ResetAfterMove()
    {
        BasicUI.Instance.startFadeToGame();
        FightInitializer.CreateDeathPenelty(EnemyEnum.NONE);
    }

    void Move()
    {
        CharacterMovement.Instance.SetPositionAtDeath();
    }

    public override void Close()
    {
        base.Close();
    }
}
