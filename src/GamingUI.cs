/*
 * Runs the level flow around ldrController. Awake reads level names from a text asset. StartLevel
 * stamps the start time, shows the banner and may put an interstitial ad before startLevelAfterAD,
 * which loads the level text from Resources and hands it to ldrController. GameWin and BackToMenu
 * report play time and run the ShowGameWin coroutine, which saves the displayed level as played
 * and then either animates the win panel in or resets it hidden. Level indices are 1-based.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using D2;
using OSA;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GamingUI : YaSingleMono<GamingUI>
{
    public TextAsset levelAsset;
    public LDRcontroller ldrController;

    public CanvasGroup gameWinUI;
    public Image winIcon;
    public CanvasGroup buttonNext;

    public ParticleSystem triParticle;
    public ParticleSystem starParticle;
    

    [HideInInspector]public string[] allLdrLevels;
    private bool isShowAd = false;
    private int levelAdd = 0;
    private int currentlevelIndex;

    private DateTime startTime, endTime;
    public GameObject menuContent;
    public Text levelName;

    protected override void Awake()
    {
        base.Awake();
        TGAEvent.TrackProductNameEvent("lego");
        // The key is written right after, so in_date is sent only on the first launch on this
        // device.
        if (!PlayerPrefs.HasKey("FisterEnter"))
        {
            TGAEvent.TrackUserUpdateProperty("in_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            PlayerPrefs.SetString("FisterEnter", "true");
        }

        // Splitting on both characters with RemoveEmptyEntries handles CRLF and LF files and drops
        // blank lines, leaving one level name per entry.
        allLdrLevels = levelAsset.text.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
    }

    void Start()
    {
        AdsReflection.OnBannerImpression(() => { Debug.Log("banner show success -- -- "); isShowAd = true; });
    }

    private void OnHideBanner()
    {
        AdsReflection.HideBanner();
        Debug.Log("banner hide -- -- ");
        if (isShowAd)
        {
            isShowAd = false;
        }
    }

    public int bannerWidth = 200;
    
    public void StartLevel(int levelIndex, Transform activeItem = null)
    {
        currentlevelIndex = levelIndex;
        startTime = System.DateTime.Now;
        TGAEvent.TrackCommonEvent("enter");
        AdsReflection.ShowBanner();
        // levelAdd counts started levels and passes this check at 2, 4, 6…, so the 3rd, 5th, 7th
        // starts go through the interstitial path, where the count is raised in the callback
        // instead.
        if (levelAdd % 2 == 0 && levelAdd != 0)
        {
            // Registered before showing so the level loads once the ad closes.
            AdsReflection.AddInterstitialCloseAction(OnInterCompleteCallback);
            if (AdsReflection.IsAvailableInterstitial())
            {
                Debug.Log("插屏广告开始播放");
                TGAEvent.TrackCommonEvent("ad_triger");
                AdsReflection.ShowInter();
            }
            else
            {
                Debug.Log("插屏广告没有准备好");
                // With no ad ready the callback is called directly so the level still starts and
                // the counter still advances.
                OnInterCompleteCallback();
            }
        }
        else
        {
            levelAdd++;
            startLevelAfterAD();
        }
    }

    private void OnInterCompleteCallback()
    {
        Debug.Log("插屏广告关闭 -- ");
        TGAEvent.TrackCommonEvent("ad_show");
        // Unregistering keeps a later interstitial close from running this handler again.
        AdsReflection.RemoveInterstitialCloseAction(OnInterCompleteCallback);
        levelAdd++;
        startLevelAfterAD();
    }

    private void startLevelAfterAD()
    {
        BtnShowHint.Instance.Show();
        // Level 1 reads allLdrLevels[0]; an index of 0 would be out of range.
        string levelTxt = Resources.Load<TextAsset>("LDR/" + allLdrLevels[currentlevelIndex - 1]).text;
        ldrController.StartGame(levelTxt);
    }

    public void BackToMenu()
    {
        endTime = System.DateTime.Now;
        float playTime = (float)(endTime - startTime).TotalSeconds;
        OnHideBanner();
        TGAEvent.TrackFinishEvent("finish",playTime);
        MenuController.Instance.ShowMenu();
        // The hide path still records the shown level as played.
        StartCoroutine(ShowGameWin(false));
    }

    public void GameWin(bool skip=false)
    {
        endTime = System.DateTime.Now;
        float playTime = (float)(endTime - startTime).TotalSeconds;

        TGAEvent.TrackFinishEvent("complete", playTime);

        Debug.Log("game win !");

        MenuController.Instance.SetToNextLevel();
        NextFind.Instance.Hide();
        BtnShowHint.Instance.Hide();

        StartCoroutine(ShowGameWin(true));
        SoundController.Instance.PlayWinSound();
    }
    

    IEnumerator ShowGameWin(bool b)
    {
        //播放完也记录下已完成的关卡
        if (!MenuController.Instance.playedLevels.Contains(levelName.text))
        {
            MenuController.Instance.playedLevels.Add(levelName.text);
            PlayerPrefsX.SetStringArray("LevelsPlayed", MenuController.Instance.playedLevels.ToArray());
            
            
            //去掉名称按钮动画
            var nameTexts = YaRandomize.FindChildren(menuContent.transform, "LevelName");
            
            // Finds the menu entry whose text matches the level name; a child with no Text
            // component is not skipped. Its sibling Image loses its material and the search stops
            // at the first one.
            for (int i = 0; i < nameTexts.Length; i++)
            {
                Text txt = nameTexts[i].GetComponent<Text>();

                if (txt && txt.text != levelName.text)
                {
                    continue;
                }

                Transform img = nameTexts[i].parent.Find("Image");
                if (img)
                {
                    img.GetComponent<Image>().material = null;
                    break;
                }
                
            }
        }
        if (b)
        {
            string lastLevel = "";
            try
            {
                // With curLevelIndex 5 this reads allLdrLevels[3]; an index outside the array
                // falls back to the last level.
                lastLevel = allLdrLevels[MenuController.Instance.curLevelIndex - 2];
            }
            catch
            {
                lastLevel = allLdrLevels[allLdrLevels.Length - 1];
            }

            levelName.text = lastLevel;
            // Zero-duration tweens reset the start state at once: icon invisible at double size,
            // next button hidden and unclickable, panel shown and blocking input.
            buttonNext.alpha = 0f;
            buttonNext.blocksRaycasts = false;
            winIcon.DOFade(0f, 0f);
            winIcon.transform.DOScale(2f, 0f);
            gameWinUI.alpha = 1f;
            gameWinUI.blocksRaycasts = true;
            // Stars play at 0.6 s, triangles and the icon pop-in at 1.2 s, and the next button
            // fades in and becomes clickable at about 1.65 s.
            yield return new WaitForSeconds(0.6f);
            starParticle.Play();
            yield return new WaitForSeconds(0.6f);
            triParticle.Play();
            winIcon.transform.DOScale(1f, 0.6f).SetEase(Ease.OutBack);
            winIcon.DOFade(1f, 0.3f);
            yield return new WaitForSeconds(0.45f);
            buttonNext.DOFade(1f, 0.2f);
            buttonNext.blocksRaycasts = true;
        }
        else
        {
            // Restores the same hidden start state used before the win animation and stops the
            // triangle particles.
            buttonNext.alpha = 0f;
            buttonNext.blocksRaycasts = false;
            winIcon.DOFade(0f, 0f);
            winIcon.transform.DOScale(2f, 0f);
            gameWinUI.alpha = 0f;
            gameWinUI.blocksRaycasts = false;
            triParticle.Stop();
        }
    }
    
    public void StartNextLevel()
    {
        StartCoroutine(ShowGameWin(false));
        // curLevelIndex is passed as the 1-based level to start.
        StartLevel(MenuController.Instance.curLevelIndex);
        SoundController.Instance.PlayBtnSound();
    }

    public void ShowTint()
    {
        ldrController.ShowTint();

    }
}
