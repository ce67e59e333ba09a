using UnityEngine;

/// <summary>
/// A basket. Its child "Net" holds the trigger circle that catches the ball.
/// </summary>
public class BasketNet : MonoBehaviour
{
    //星星
    public GameObject _star;

    public void InitGame()
    {
        _star.SetActive(false);
    }
}
