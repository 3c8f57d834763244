using UnityEngine;

/// <summary>
/// Credits one coin to ScoreManager and destroys itself. isDoubleCoin picks which counter is
/// raised.
/// </summary>
public class Coin : MonoBehaviour
{
    public bool isDoubleCoin = false;

    public void AddCoin()
    {
        if (!isDoubleCoin)
        {
            if (ScoreManager.Instance)
            {
                ScoreManager.Instance.AddCoin();
            }
        }
        else
        {
            if (ScoreManager.Instance)
            {
                ScoreManager.Instance.AddDoubleCoin();
            }
        }

        // The coin is destroyed even when no ScoreManager exists.
        Destroy(gameObject);
    }
}
