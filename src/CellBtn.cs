using UnityEngine;
using UnityEngine.EventSystems;

public class CellBtn : MonoBehaviour, IPointerClickHandler
{
    public int cellLevelIndex;
    public bool isLock;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isLock)
        {
            return;
        }
        // The touch that stopped a fast fling is not a tap on the cell under it.
        if (MenuController.Instance.stoped)
        {
            MenuController.Instance.stoped = false;
            return;
        }

        SoundController.Instance.PlayBtnSound();
        MenuController.Instance.curLevelIndex = cellLevelIndex;
        GamingUI.Instance.levelName.text = GamingUI.Instance.allLdrLevels[cellLevelIndex - 1];
        MenuController.Instance.HideMenu();
        GamingUI.Instance.StartLevel(cellLevelIndex, transform);
    }
}
