/*
 * A spawned coin that credits the score once and then removes itself. When it fires, AddCoin calls
 * ScoreManager's single-coin or double-coin credit according to isDoubleCoin.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public bool isDoubleCoin = false;

    /// <summary>
    /// The coin credits itself once, after flying for 1 / CoinSpeed seconds.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1 / GameController.Instance.CoinSpeed);
        AddCoin();
    }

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

        // The coin is destroyed whether or not a ScoreManager was found to credit it.
        Destroy(gameObject);
    }
}
