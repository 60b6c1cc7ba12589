using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ImageLoader : MonoBehaviour
{
    public Image image;

    void Awake()
    {
        // Taken here, so each copy of the cell uses its own Image.
        image = GetComponent<Image>();
    }

    public void LoadIndex(int levelIndex, bool isAsync)
    {
        if (isAsync)
        {
            StartCoroutine(LoadNextFrame(levelIndex));
            return;
        }
        image.sprite = Resources.Load<Sprite>("LevelImages/" + levelIndex);
    }

    IEnumerator LoadNextFrame(int levelIndex)
    {
        yield return null;
        LoadIndex(levelIndex, false);
    }
}
