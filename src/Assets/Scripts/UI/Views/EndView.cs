/*
 * Plays one of two endings, chosen by the data passed to Init: 1 selects the kill track, picture
 * and text list, and any other value selects the other set. Show starts the matching coroutine,
 * which fades the picture in, steps through the ending's lines with SetLabel at fixed delays,
 * fades picture and text out with Done and then calls InvokeClose. InvokeClose fades the
 * background out and queues an item message. Four seconds later, CloseEndView closes the view and
 * may open the IAP view.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Facebook.Unity;
using UnityEngine;

public class EndView : View
{
    public UITexture endTexture;
    public UISprite background;
    public UILabel textLabel;
    Texture endSprite;
    /// <summary>
    /// Index of the next line SetLabel takes from text.
    /// </summary>
    int textPointer = 0;

    public List<string> endTextKillWm = new List<string>();
    public List<string> endTextDontKillWm = new List<string>();

    /// <summary>
    /// Translation ids matched by index to the text lists; for non-English languages each must be
    /// at least as long as its text list.
    /// </summary>
    public List<int> translationsKillWm = new List<int>();
    public List<int> translationsDontKillWm = new List<int>();

    /// <summary>
    /// Ending choice from Init; it is null when data is not a boxed int, which selects the second
    /// ending.
    /// </summary>
    int? choosenAnswer = 0;
    List<string> text = new List<string>();

    public override void Init(object data, object secondaryData = null)
    {
        background.alpha = 0f;
        endTexture.alpha = 0f;

        // as int? yields null for non-int data; only the value 1 takes the first branch below.
        choosenAnswer = data as int?;

        MonoSingleton<Hud>.Instance.ToogleButtons(false);
        
        if (choosenAnswer == 1) //Kil Widgit master
        {
            MasterAudio.TriggerPlaylistClip("killwm");
            endSprite = Resources.Load("Ending2_sprite") as Texture;
            endTexture.mainTexture = endSprite;
            text = endTextKillWm;
        }
        else
        {
            MasterAudio.TriggerPlaylistClip("dontkillwm");
            endSprite = Resources.Load("Ending1_sprite") as Texture;
            endTexture.mainTexture = endSprite;
            text = endTextDontKillWm;
        }

        // Fades the background from alpha 0 to 1 over 4 seconds.
        TweenAlpha.Begin(background.gameObject, 4f, 1f, 0f);
        
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        if (choosenAnswer == 1) //Kil Widgit master
        {
            StartCoroutine(PictureKillWm());
        }
        else
        {
            StartCoroutine(PictureDontKillWm());
        }

    }

    /// <summary>
    /// Kill-ending timeline: the picture fades in at 5 s and nine lines follow. Done runs at 67.7
    /// s, InvokeClose at 75.7 s, and the view closes about 79.7 s after Show.
    /// </summary>
    public IEnumerator PictureKillWm()
    {
        yield return new WaitForSeconds(5f);
        TweenAlpha.Begin(endTexture.gameObject, 2f, 1f, 0f);

        yield return new WaitForSeconds(2.5f);
        SetLabel();
        yield return new WaitForSeconds(5.1f);
        SetLabel();
        yield return new WaitForSeconds(3.6f);
        SetLabel();
        yield return new WaitForSeconds(7.9f);
        SetLabel();
        yield return new WaitForSeconds(9.1f);

        SetLabel();
        yield return new WaitForSeconds(8.1f);
        SetLabel();
        yield return new WaitForSeconds(5.3f);
        SetLabel();
        yield return new WaitForSeconds(6.4f);
        SetLabel();
        yield return new WaitForSeconds(5.7f);
        SetLabel();
        yield return new WaitForSeconds(9f);
        Done();
        yield return new WaitForSeconds(8f);
        InvokeClose();
    }

    /// <summary>
    /// Other ending: ten lines follow the fade-in. Done runs at 69.55 s, InvokeClose at 74.55 s,
    /// and the close comes at 78.55 s.
    /// </summary>
    public IEnumerator PictureDontKillWm()
    {

        yield return new WaitForSeconds(5f);
        TweenAlpha.Begin(endTexture.gameObject, 2f, 1f, 0f);

        yield return new WaitForSeconds(1.45f);
        SetLabel();
        yield return new WaitForSeconds(5.6f);
        SetLabel();
        yield return new WaitForSeconds(4.4f);
        SetLabel();
        yield return new WaitForSeconds(5.8f);
        SetLabel();
        yield return new WaitForSeconds(5.1f);

        SetLabel();
        yield return new WaitForSeconds(5.8f);
        SetLabel();
        yield return new WaitForSeconds(10.8f);
        SetLabel();
        yield return new WaitForSeconds(5.2f);
        SetLabel();
        yield return new WaitForSeconds(5.4f);
        SetLabel();
        yield return new WaitForSeconds(6f);
        SetLabel();
        yield return new WaitForSeconds(9f);
        Done();
        yield return new WaitForSeconds(5f);
        InvokeClose();
    }

    private void SetLabel()
    {


        // Calls past the end of the list only log and return, so a shorter list leaves its last
        // line on screen.
        if (textPointer >= text.Count)
        {
            H.print("No text in queue!");
          
            return;
        }
        string textText = text[textPointer];
        // English shows the stored line directly. Other languages look up the translation id at
        // the same index, passing the stored line as the second argument.
        if (LanguageManager.ActiveLanguage == Language.English)
        {
            textLabel.text = textText;
        }
        else
        {
            if (choosenAnswer == 1)
                textLabel.text = LanguageManager.GetText (translationsKillWm [textPointer], text [textPointer]);
            else
                textLabel.text = LanguageManager.GetText (translationsDontKillWm [textPointer], text [textPointer]);
        }
        textPointer++;

    }

    public void Done()
    {
        // Fades picture and text to alpha 0 over 4 seconds; the background stays until
        // InvokeClose.
        TweenAlpha.Begin(endTexture.gameObject, 4f, 0f, 0f);
        TweenAlpha.Begin(textLabel.gameObject, 4f, 0f, 0f);
    }

    public void InvokeClose()
    {
        TweenAlpha.Begin(background.gameObject, 4f, 0f, 0f);
        // CloseEndView runs after the same 4 seconds that the background fade takes.
        Invoke("CloseEndView", 4f);
        MonoSingleton<HUDMessageQueue>.Instance.AddMessage("New Item Gained!", HudMessageType.GainedItem);
    }

    public void CloseEndView()
    {
        Close();
        OpenIAP();
    }

    private void OpenIAP()
    {
        // The IAP view opens only for characters with support type NONE and no full version
        // unlocked, and it is tagged with openSource 'GameEnd'.
        if (Singleton<Character>.Instance.GetSupportType() == SUPPORT_TYPE.NONE && !UnlockedManager.HasFullVersion())
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.IapView, new IAPInit() { openSource = "GameEnd" });

        }

    }
}
