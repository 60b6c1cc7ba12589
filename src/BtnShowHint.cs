/// <summary>
/// The single hint button, shown and hidden by switching its object.
/// </summary>
public class BtnShowHint : YaSingleMono<BtnShowHint>
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
