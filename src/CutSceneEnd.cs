/*
 * Runs the end-credits scene as a chain of fades, all driven by one ChangeValueF alpha. The order
 * is the logo, then eight profession/name pairs, then a thanks line, then the end text, and last
 * the background. SetAlpha applies the current alpha only to the element that belongs to the
 * current state. alpha_OnComplete starts a display countdown after a fade-in and a stay countdown
 * after a fade-out. Update fades out when the display countdown runs out, and calls Change when
 * the stay countdown runs out, which advances the state and fades back in. Separately, timerToEnd
 * sends the game to the map once it drops below zero.
 */
using UnityEngine;

public class CutSceneEnd : MonoBehaviour
{
    /// <summary>
    /// Credit texts come in pairs from this id: pair n uses 1600+2n for the profession and
    /// 1600+2n+1 for the name, so the eight pairs span ids 1600 to 1615.
    /// </summary>
    const int startTxtId = 1600;
    const int maxTitre = 8;

    /// <summary>
    /// Order of the scene. In compete, Update no longer calls Change, and only the background fade
    /// and timerToEnd remain.
    /// </summary>
    public enum states
    {
        logo, titre, thanks, theEnd, compete
    }
    states state;

    public Animation animWorker1;
    public Animation animWorker2;
    public Animation animWorker3;
    public Animation animWorker4;

    public float animTime1;
    public float animTime2;
    public float animTime3;
    public float animTime4;

    public TextMesh profession;
    public TextMesh name;
    public TextMesh thanks;
    public TextMesh theEnd;

    public tk2dSprite logo;
    public tk2dSprite bg;

    public float timerToEnd;
    public float alphaSpeed;
    public float logoDisplayTime;
    public float titreDisplayTime;
    public float theEndDisplayTime;
    public float stayTime;

    bool hidedBg;

    int curTitre;
    float displayTimer;
    CustomUtil.ChangeValueF alpha;
    float hideTimer;

    void Start()
    {
        state = states.logo;
        
        // The credits always load texts for Lang.langs.rus before the GetText calls below.
        Lang.LoadData(Lang.langs.rus);

        string animWalk = "walk";

        // Each worker's walk animation starts at its own time offset, so the four do not move in
        // step.
        animWorker1[animWalk].time = animTime1;
        animWorker2[animWalk].time = animTime2;
        animWorker3[animWalk].time = animTime3;
        animWorker4[animWalk].time = animTime4;
        
        thanks.text = Lang.GetText(1616);
        theEnd.text = Lang.GetText(1617);

        alpha = new CustomUtil.ChangeValueF(alphaSpeed, SetAlpha);
        alpha.Value = 0;
        alpha.OnComplete = alpha_OnComplete;

        displayTimer = 0;
        hideTimer = 0;
        curTitre = 0;
        hidedBg = false;

        profession.renderer.enabled = false;
        name.renderer.enabled = false;
        thanks.renderer.enabled = false;
        theEnd.renderer.enabled = false;
        logo.renderer.enabled = true;
        
        // Only the logo is rendered at first, and SetAlpha follows the state, so this first
        // fade-in applies to the logo.
        alpha.Change(1);
    }

    void Update()
    {
        float dt = Time.deltaTime;

        alpha.UpdateVal(dt);
        timerToEnd -= dt;

        // Checked every frame, even while fades are still running, so the scene ends after
        // timerToEnd seconds whatever state it has reached.
        if (timerToEnd < 0)
        {
            dMain.Instance.GoToMap();
        }

        // Once the credits are done and under 3 seconds remain, the background fade-out starts.
        // hidedBg stops it from being restarted every frame.
        if (timerToEnd < 3 && state == states.compete && !hidedBg)
        {
            alpha.Change(0);
            hidedBg = true;
        }

        // After a fade-in, count down the display time and then start the fade-out. After a
        // fade-out, wait stayTime and then move on to the next element.
        if (alpha.Complete == 1)
        {
            displayTimer -= dt;

            if (displayTimer < 0)
            {
                alpha.Change(0);
            }
        }
        else if (alpha.Complete == -1)
        {
            hideTimer -= dt;

            if (hideTimer < 0)
            {
                if (state != states.compete)
                    Change();
            }
        }
    }

    void Change()
    {
        if (state == states.logo)
        {
            state = states.titre;

            profession.renderer.enabled = true;
            name.renderer.enabled = true;
            logo.renderer.enabled = false;

            ShowNextTitre();
        }
        else if (state == states.titre)
        {
            ShowNextTitre();
        }
        else if (state == states.thanks)
        {
            state = states.theEnd;
            theEnd.renderer.enabled = true;
            thanks.renderer.enabled = false;
        }
        // Every step restarts the fade from fully transparent, so the newly shown element fades in
        // from 0.
        alpha.Value = 0;
        alpha.Change(1);
    }
    void ShowNextTitre()
    {
        // After the eighth pair (curTitre reaches 8), the state moves to thanks instead, and
        // Change then fades the thanks text in.
        if (curTitre < maxTitre)
        {
            profession.text = Lang.GetText(startTxtId + curTitre * 2);
            name.text = Lang.GetText(startTxtId + curTitre * 2 + 1);
        
            curTitre++;
        }
        else
        {
            state = states.thanks;
            thanks.renderer.enabled = true;
            profession.renderer.enabled = false;
            name.renderer.enabled = false;
        }
    }

    void alpha_OnComplete()
    {
        // Picks how long the element that just faded in stays fully visible: the logo and the end
        // text have their own times, and every credit pair and the thanks text use
        // titreDisplayTime.
        if (alpha.Complete == 1)
        {
            if (state == states.logo)
                displayTimer = logoDisplayTime;
            else if (state == states.theEnd)
                displayTimer = theEndDisplayTime;
            else
                displayTimer = titreDisplayTime;
        }
        else if (alpha.Complete == -1)
        {
            // Once the end has faded out, alpha goes back to 1 for the background's fade.
            if (state == states.theEnd)
            {
                state = states.compete;
                alpha.Value = 1;
            }

            // Sets the pause before the next element fades in; in compete, Update no longer acts
            // on it.
            hideTimer = stayTime;
        }
    }

    /// <summary>
    /// Writes only the alpha channel of the element that the current state owns, keeping its
    /// colour.
    /// </summary>
    void SetAlpha(float a)
    {
        if (state == states.logo)
        {
            logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, a);
        }
        else if (state == states.titre)
        {
            profession.color = new Color(profession.color.r, profession.color.g, profession.color.b, a);
            name.color = new Color(name.color.r, name.color.g, name.color.b, a);
        }
        else if (state == states.thanks)
        {
            thanks.color = new Color(thanks.color.r, thanks.color.g, thanks.color.b, a);
        }
        else if (state == states.theEnd)
        {
            theEnd.color = new Color(theEnd.color.r, theEnd.color.g, theEnd.color.b, a);
        }
        else if (state == states.compete)
        {
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, a);
        }
    }
}
