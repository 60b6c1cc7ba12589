/// <summary>
/// The single NextFind object, which can only hide itself by switching off.
/// </summary>
public class NextFind : YaSingleMono<NextFind>
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
