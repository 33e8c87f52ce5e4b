/*
 * Displays a conversation box: the public SetText takes one line of a dialog, fills in player
 * placeholders, cuts it into parts of about 200 characters and types them out one at a time.
 * TypeWriterFinsihed and ShowNext step through those parts, and after the last part the view shows
 * up to four answer buttons, a next button or a close button. PressButton checks the answer's gold
 * cost and required item, runs it through DialogManager.DoDialog, then shows the reply text and
 * either jumps to another dialog in the same list or stops there. stringParts, stringPartIndex,
 * _jumpToDialog and choosenAnswer carry state between these calls, so Init must run before
 * SetText. Closing slides the panel away, then closes the view and passes the chosen answer to the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

public class DialogView : View
{
    private string _text;

    private UIButton option1;
    private UIButton option2;
    private UIButton option3;
    private UIButton option4;

    private UIButton closeButton;
    private UIButton nextButton;

    /// <summary>
    /// Answers for the current dialog line. ShowButtons reads at most the first four, and
    /// PressButton indexes it by button id.
    /// </summary>
    private List<DialogAnswer> _options = new List<DialogAnswer>();

    public UILabel questLabel;
    private UILabel Name;
    private Action<DialogAnswer> _onDialogCloses;

    public TypewriterEffect typeWriter;

    /// <summary>
    /// When set, TypeWriterFinsihed ignores the next typewriter completion and only clears this
    /// flag.
    /// </summary>
    private bool isFirstLine;
    /// <summary>
    /// Text parts still to be typed. The full text is split on '£' and each piece is then cut by
    /// Split, so one entry fits in one box.
    /// </summary>
    private string[] stringParts;

    private int stringPartIndex;

    private bool _willBeAutoClosed;
    /// <summary>
    /// Set by PressButton when the chosen answer has a nonzero goToDialog. The reply text is shown
    /// first, and the target dialog follows once the last part is done.
    /// </summary>
    private bool _jumpToDialog;
    /// <summary>
    /// Dialog list passed to the last SetText. goToDialog indexes into it starting at 1.
    /// </summary>
    private List<Dialog> _activeDialog;

    /// <summary>
    /// Soft length limit for Split. Chunks can run longer by the added "... " markers, or when they
    /// hold a single long word.
    /// </summary>
    private int maxLengt = 200;

    /// <summary>
    /// Last answer pressed. Init resets it to null, so the close callback gets null if nothing was
    /// picked.
    /// </summary>
    private DialogAnswer choosenAnswer;
    private TalkSpeedType _speed;

    /// <summary>
    /// Captured on the first Show while still zero; it is the resting position SetText slides back
    /// to.
    /// </summary>
    public Vector3 startPosition;
    public Vector3 endPosition = new Vector3(0, -537, 0);

    public override void Init(object data, object secondaryData = null)
    {
        // secondaryData is not forwarded to the base.
        base.Init(data);
        // Every child is found by its hierarchy name, so renaming "questText",
        // "Option1".."Option4", "Sprite/Name", "CloseButton" or "NextButton" in the prefab breaks
        // this lookup.
        typeWriter = gameObject.transform.Find("questText").GetComponent<TypewriterEffect>();

        option1 = gameObject.transform.Find("Option1").GetComponent<UIButton>();
        option2 = gameObject.transform.Find("Option2").GetComponent<UIButton>();
        option3 = gameObject.transform.Find("Option3").GetComponent<UIButton>();
        option4 = gameObject.transform.Find("Option4").GetComponent<UIButton>();
        Name = gameObject.transform.Find("Sprite/Name").GetComponent<UILabel>();
        option1.gameObject.SetActive(false);
        option2.gameObject.SetActive(false);
        option3.gameObject.SetActive(false);
        option4.gameObject.SetActive(false);

        closeButton = gameObject.transform.Find("CloseButton").GetComponent<UIButton>();
        nextButton = gameObject.transform.Find("NextButton").GetComponent<UIButton>();
        closeButton.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(false);
        questLabel.text = string.Empty;
        choosenAnswer = null;
    }

    public override void Show()
    {
        GetComponent<UIWidget>().ResetAndUpdateAnchors();
        questLabel.ResetAndUpdateAnchors();
        base.Show();
        // A startPosition already set in the inspector is kept; only a zero vector is overwritten
        // with the current local position.
        if (startPosition == Vector3.zero)
        {
            startPosition = transform.localPosition;
        }
    }


    public void ResetPosition()
    {
       // Parks the panel at the hidden endPosition, the same spot TweenBackDialog slides it to.
       gameObject.transform.localPosition = endPosition;
        GetComponent<UIWidget>().ResetAndUpdateAnchors();
    }
    public void SetText(string text, List<Dialog> dialogs, int index, string talkerName, bool willBeAutoClosed, bool firstLine = true,  TalkSpeedType speed = TalkSpeedType.Normal, Action<DialogAnswer> OnDialogCloses = null)
    {
        // Slides the panel up only when it sits more than 50 units below the start. For example,
        // with startPosition.y 100 the limit is -150, so a panel parked at endPosition y -537
        // tweens back over 0.15 s.
        if (transform.localPosition.y < -startPosition.y - 50f)
        {
            TweenPosition.Begin(gameObject, 0.15f, startPosition);
        }
        // '@' becomes the player's name, lowercased and then title-cased, so an all-caps name
        // shows with only its first letters capitalised.
        Name.text = talkerName.Replace("@", CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Singleton<Character>.Instance.Name.GetDecrypted().ToLower()));
        _willBeAutoClosed = willBeAutoClosed;
        _jumpToDialog = false;
        _activeDialog = dialogs;
        if (gameObject.activeInHierarchy)
        {
            // The coroutine is stopped by its string name, and only while the object is active in
            // the hierarchy.
            StopCoroutine("DialogCoroutine");
        }
        _speed = speed;
        typeWriter.charsPerSecond = TalkSpeed.GetCharPerSecondsFromTalkSpeed(speed);
        typeWriter.delayOnPeriod = TalkSpeed.GetPeriodPause(speed);

        if (dialogs != null)
        {
            _options = dialogs[index].GetValidAnswers();
        }
        else
        {
            _options.Clear();
        }

        _onDialogCloses = OnDialogCloses;
        isFirstLine = firstLine;

        string usedText = text;

        // A dialog with secondTimeText shows its normal text on the first visit and marks itself
        // used. Every later visit shows the translated second-time text instead.
        if (dialogs != null && dialogs[index] != null && !string.IsNullOrEmpty(dialogs[index].secondTimeText))
        {
            if (dialogs[index].haveUsedFirst)
                usedText = dialogs[index].GetTranslatedSecondTimeText();

            dialogs[index].haveUsedFirst = true;
        }

        CreateDialog(usedText);
    }

    private void CreateDialog(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            // An empty text cannot be typed. A pending jump goes straight to the target dialog
            // (goToDialog is 1-based, hence the minus 1), and otherwise the box closes.
            if (_jumpToDialog)
            {
                Dialog dialog = _activeDialog[choosenAnswer.goToDialog - 1];
                // The jump reuses the current name label, speed and close callback.
                SetText(dialog.GetTranslatedText(), _activeDialog, choosenAnswer.goToDialog - 1, Name.text, false, _willBeAutoClosed, _speed, _onDialogCloses);
            }
            else
            {
                Close();    
            }
         
            return;
        }

        option1.gameObject.SetActive(false);
        option2.gameObject.SetActive(false);
        option3.gameObject.SetActive(false);
        option4.gameObject.SetActive(false);
        questLabel.text = string.Empty;
        stringPartIndex = 0;
        _text = text;

        if (string.IsNullOrEmpty(_text))
        {
            nextButton.gameObject.SetActive(true);
            return;
        }
        // The placeholders are '@' for the player name, '#' for she/he, '§' for the respec cost
        // and '½' for a defeat-count sentence. The defeat text starts with '£', so the split below
        // makes it a separate part.
        _text = _text.Replace("@", CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Singleton<Character>.Instance.Name.GetDecrypted().ToLower()));
        _text = _text.Replace("#", (Singleton<Character>.Instance.IsFemale ? "she" : "he"));
        _text = _text.Replace("§",GameConstants.GetRespecceCost().ToString());
        if (Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.AbyssReincarnate) > 0)
        {
            _text = _text.Replace("½", "£I have been defeated " + Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.AbyssReincarnate) + " times");
        }
        else
        {
            _text = _text.Replace("½", "So far I'm undefeated.");
        }


        //make text no longer than 200 characters.
        stringParts = _text.Split(new[] { '£' });
        List<string> sentenses = new List<string>();
        foreach(string part in stringParts)
        {
            sentenses.AddRange(Split(part, maxLengt));
        }

        stringParts = sentenses.ToArray();
        // Only the first part is typed now; ShowNext advances stringPartIndex for the rest.
        SetText(stringParts[stringPartIndex]);
    }

    /// <summary>
    /// Packs space-separated words into chunks. A chunk is flushed when its length plus the next
    /// word's length reaches chunkSize; for example, 195 characters plus a 5-letter word gives 200,
    /// which is already ≥ 200, so that word starts a new chunk.
    /// </summary>
    static List<string> Split(string str, int chunkSize)
    {
        int maxChunkSize = chunkSize;
        var s = str;
        var words = s.Split(' ');
        Dictionary<int, string> wordDict = new Dictionary<int, string>();
        string curLine = string.Empty;
        int index = 0;
        bool nextIsCutted = false;
        int x = 0;
        foreach (var word in words)
        {
            // A one-letter word blocks the break before the word after it, so the two always stay
            // on the same line.
            if (!nextIsCutted && curLine.Length + word.Length >= maxChunkSize)
            {
                if (index > 0)
                {
                    curLine = "... " + curLine;
                }
                // x is the index of the current word and is always below words.Count() inside the
                // loop, so every flushed chunk ends with " ...". Every chunk after the first also
                // begins with "... ".
                if (x != words.Count())
                {
                    curLine = curLine + " ...";
                }

                wordDict.Add(index, curLine);
                curLine = word;
                index++;
            }
            else
            {
                curLine += string.IsNullOrEmpty(curLine) ? word : (" " + word);
            }
            nextIsCutted = word.Length == 1;
            x++;
        }

        // The leftover words form the last chunk, which gets only the leading marker when earlier
        // chunks exist.
        if (index > 0)
        {
            curLine = "... " + curLine;
        }
        wordDict.Add(index, curLine);

        List<string> texts = new List<string>();
        foreach (KeyValuePair<int, string> pair in wordDict)
        {
            texts.Add(pair.Value);
        }

        return texts;
    }

    private void SetText(string text)
    {
        // Each part is wrapped in quotes, and the typewriter restarts so it types the new label
        // from the start.
        questLabel.text = "\"" + text +"\"";
        typeWriter.ResetToBeginning();
    }

    private void FinishedWithPart()
    {
        nextButton.gameObject.SetActive(true);
    }

    private void ShowButtons()
    {
        // Answers beyond the fourth are ignored. SetButtonPositions runs even when SetOptionButton
        // has skipped the buttons for an auto-closed dialog.
        if (_options.Count > 0)
        { 
            SetOptionButton("Option1", _options[0], option1);

            if (_options.Count > 1)
            {
                SetOptionButton("Option2", _options[1], option2);
            }

            if (_options.Count > 2)
            {
                SetOptionButton("Option3", _options[2], option3);
            }
            if (_options.Count > 3)
            {
                SetOptionButton("Option4", _options[3], option4);
            }

            SetButtonPositions(_options.Count());
        }
        else if (_jumpToDialog)
        {
            nextButton.gameObject.SetActive(true);
        }
        else if (!_willBeAutoClosed)
        {
            closeButton.gameObject.SetActive(true);
        }
    }

    public void TypeWriterFinsihed()
    {
        if (isFirstLine)
        {
            isFirstLine = false;
            return;
        }
        
        if (stringParts == null || stringParts.Count() == 0)
        {
            return;
        }

        // The next button is shown while parts remain or a jump is pending. Only after the final
        // part with no jump do the answer or close buttons appear.
        if (stringPartIndex + 1 < stringParts.Count() || _jumpToDialog)
        {
            nextButton.gameObject.SetActive(true);
        }
        else
        {
            nextButton.gameObject.SetActive(false);
            ShowButtons();

        }
    }



    public void ShowNext()
    {
        nextButton.gameObject.SetActive(false);

        // Once the last part is shown and a jump is pending, the target dialog loads instead of
        // another part. Otherwise the index moves to the next part.
        if (_jumpToDialog && stringParts.Length - 1 <= stringPartIndex)
        {
            Dialog dialog = _activeDialog[choosenAnswer.goToDialog - 1];
            SetText(dialog.GetTranslatedText(), _activeDialog, choosenAnswer.goToDialog - 1, Name.text, false, _willBeAutoClosed, _speed, _onDialogCloses);
            _jumpToDialog = false;
        }
        else
        {
            SetText(stringParts[++stringPartIndex]);
        }
    }

    public void FastForward()
    {
        // Completes the typing of the current part at once.
        typeWriter.Finish();
    }

    private void SetButtonPositions(int buttons)
    {
        // Lays the buttons out centred along x while keeping their y and z. Two buttons sit at
        // ±250, three at -370/0/370, and four at -420/-140/140/420.
        if (buttons == 1)
        {
            option1.transform.localPosition = new Vector3(0, option1.transform.localPosition.y, option1.transform.localPosition.z);
        }
        else if (buttons == 2)
        {
            option1.transform.localPosition = new Vector3(-250, option1.transform.localPosition.y, option1.transform.localPosition.z);
            option2.transform.localPosition = new Vector3(250, option2.transform.localPosition.y, option2.transform.localPosition.z);
        }
        else if (buttons == 3)
        {
            option1.transform.localPosition = new Vector3(-370, option1.transform.localPosition.y, option1.transform.localPosition.z);
            option2.transform.localPosition = new Vector3(0, option2.transform.localPosition.y, option2.transform.localPosition.z);
            option3.transform.localPosition = new Vector3(370, option3.transform.localPosition.y, option3.transform.localPosition.z);
        }
        else if (buttons == 4)
        {
            option1.transform.localPosition = new Vector3(-420, option1.transform.localPosition.y, option1.transform.localPosition.z);
            option2.transform.localPosition = new Vector3(-140, option2.transform.localPosition.y, option2.transform.localPosition.z);
            option3.transform.localPosition = new Vector3(140, option3.transform.localPosition.y, option3.transform.localPosition.z);
            option4.transform.localPosition = new Vector3(420, option3.transform.localPosition.y, option3.transform.localPosition.z);
        }
    }

    private void SetOptionButton(string buttonName, DialogAnswer dialog, UIButton button)
    {
        if (_willBeAutoClosed)
        {
            return;
        }
        // A world-event answer whose event the player already has is hidden and gets no label.
        if (dialog.type == DialogType.WorldEventAccept || dialog.type == DialogType.WorldEventAccept)
        {
            if (Singleton<Character>.Instance.HasWorldEvent((WorldEventId)(dialog.data)))
            {
                button.gameObject.SetActive(false);
                return;
            }
        }

        DialogAction dialogAction = DialogManager.GetDialogOption(dialog.type);
        // The translated answer gets the '@' name substitution and a " (N Gold)" suffix when it
        // costs gold. An empty result falls back to the action's default string.
        string translatedText = LanguageManager.GetText(dialog.translationIdAnswer, dialog.buttonAnswer);
        string gotText = translatedText.Replace("@",CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Singleton<Character>.Instance.Name.GetDecrypted().ToLower()));
        if (!string.IsNullOrEmpty(gotText))
        {
            string addCost = dialog.answerCost > 0 ? " (" + dialog.answerCost + " Gold)" : string.Empty;
            button.GetComponentInChildren<UILabel>().text = gotText + addCost;
        }
        else
        {
            button.GetComponentInChildren<UILabel>().text = dialogAction.DefaultOptionString;
        }
        button.gameObject.SetActive(true);

        // Unaffordable answers and answers whose required item is missing stay clickable but are
        // tinted with CantAffordColor. PressButton checks both conditions again.
        if (!Singleton<Character>.Instance.CanAfford(dialog.answerCost))
        {
            button.GetComponentInChildren<UILabel>().color = GameConstants.CantAffordColor;
        }
        else if (dialog.type == DialogType.RequireItem && !Singleton<CharacterInventory>.Instance.HasItemType(dialog.data, dialog.data2))
        {
            button.GetComponentInChildren<UILabel>().color = GameConstants.CantAffordColor;
        }
        else
        {
            button.GetComponentInChildren<UILabel>().color = Color.white;
        }
    }

    public void PressButton(int Id)
    {
        DialogAnswer dialog = null;
        // An id outside _options is logged and closes the dialog instead of throwing.
        try
        {
            dialog = _options[Id];
            choosenAnswer = dialog;
        }
        catch(ArgumentOutOfRangeException)
        {
            Debug.LogError("The dialog with text " + _text + " triggered an ArgumentOfRangeExcetion. Should not happen! Investogate");
            Close();
            return;

        }


        if (choosenAnswer.type == DialogType.WorldEventAccept && choosenAnswer.data == 14)
        {
            H.sendToAppPage();
        }


        // A missing required item or too little gold makes the press do nothing; the buttons stay
        // up. Gold is removed and tracked before DoDialog runs.
        if (dialog.type == DialogType.RequireItem && !Singleton<CharacterInventory>.Instance.HasItemType(dialog.data, dialog.data2))
        {
            return;
        }
        if (dialog.answerCost > 0)
        {
            if (Singleton<Character>.Instance.CanAfford(dialog.answerCost))
            {
                Singleton<Character>.Instance.RemoveGold(dialog.answerCost);
                Singleton<Analytics>.Instance.trackGold(-dialog.answerCost, Analytics.TYPE_QUEST,dialog.questId.ToString());
            }
            else
            {
                return;
            }
        }

        // A TalkerId of 0 means none was set, so the currently active interactable's id is used.
        if (MonoSingleton<AreaManager>.Instance.GetActiveInteractable() != null && (int)dialog.TalkerId == 0)
        {
            dialog.TalkerId = MonoSingleton<AreaManager>.Instance.GetActiveInteractable().id;
        }
        if (dialog.type == DialogType.EnterShop)
        {
            dialog.shopArea = MonoSingleton<AreaManager>.Instance.GetActiveInteractable().GetComponentInChildren<ShopArea>();
        }

        // When DoDialog returns false the conversation ends. StartAnimation answers close at once
        // without the slide-out tween, and others go through the tweened Close.
        if (!DialogManager.DoDialog(dialog))
        {
            if (dialog.type == DialogType.StartAnimation)
            {
                DelayedClose();
            }
            else
            {
                Close();
            }
            return;
        }
        if (choosenAnswer.goToDialog != 0 )
        {
            // goToDialog counts from 1, so a value above the list size closes the dialog instead
            // of indexing past the end.
            if (_activeDialog.Count < choosenAnswer.goToDialog)
            {
                Close();
                return;
            }
            _jumpToDialog = true;
            // The reply text is typed first; the jump happens from ShowNext or from CreateDialog
            // when the reply is empty.
            string gotText = LanguageManager.GetText(dialog.translationIdAnswerToGet, dialog.answerToGet);
            CreateDialog(gotText);
        }
        else
        {
            // A fresh empty list means no answer buttons follow the reply, so its end shows the
            // close button, or nothing if auto-closed.
            _options = new List<DialogAnswer>();
            string gotText = LanguageManager.GetText(dialog.translationIdAnswerToGet, dialog.answerToGet);
            CreateDialog(gotText);
        }
       
    }

    public void TweenBackDialog()
    {
        TweenPosition.Begin(gameObject, 0.15f, endPosition);
    }

    public override void Close()
    {

        TweenBackDialog();
        // Invoked by method name, so renaming DelayedClose breaks this. The 0.3 s delay outlasts
        // the 0.15 s slide-out tween.
        Invoke("DelayedClose", 0.3f);
        

    }

    private void DelayedClose()
    {
        base.Close();
        // The callback gets choosenAnswer, which is null when no answer was pressed since Init.
        if (_onDialogCloses != null)
        {
            _onDialogCloses(choosenAnswer);
        }
    }
}
