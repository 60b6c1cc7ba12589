using System.Collections.Generic;
using System.Linq;
using MIVOBEX.Grids;
using UnityEngine;

public class MenuController : YaSingleMono<MenuController>
{
    public MenuGridAdapter menuGridAdapter;
    // One-based, the level being played.
    public int curLevelIndex = 1;
    public int unlockLevelIndex;
    public List<string> playedLevels;
    // Set when a touch stops a fast fling, so that touch does not also pick a level.
    public bool stoped;

    protected override void Awake()
    {
        base.Awake();
        unlockLevelIndex = PlayerPrefs.GetInt("UnlockLevel", 1);
        playedLevels = PlayerPrefsX.GetStringArray("LevelsPlayed").ToList();
    }

    void Start()
    {
        menuGridAdapter.SetUpMenu(GamingUI.Instance.allLdrLevels.Length);
    }

    public void ShowMenu()
    {
        gameObject.SetActive(true);
        // Rebinds the cells: a win may have unlocked a level.
        menuGridAdapter.Data.NotifyListChangedExternally(false);
    }

    public void HideMenu()
    {
        gameObject.SetActive(false);
    }

    // After the last level comes the first.
    public void SetToNextLevel()
    {
        curLevelIndex = curLevelIndex % GamingUI.Instance.allLdrLevels.Length + 1;
        if (curLevelIndex > unlockLevelIndex)
        {
            unlockLevelIndex = curLevelIndex;
            PlayerPrefs.SetInt("UnlockLevel", unlockLevelIndex);
        }
    }
}
