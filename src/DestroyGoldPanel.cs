/*
 * Trigger volume that removes falling objects. Any object with one of the listed tags goes back to
 * the pool, and a coin may first refund its value to the player by chance, with the odds scaled by
 * the BackCoin collection buff.
 */
using UnityEngine;

public class DestroyGoldPanel : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("gold") || other.gameObject.CompareTag("magicCoin") || other.gameObject.CompareTag("Cake") || other.gameObject.CompareTag("Item") || other.gameObject.CompareTag("meteorolite") || other.gameObject.CompareTag("Inhale") || other.gameObject.CompareTag("Pebble") || other.gameObject.CompareTag("Collection"))
        {
            if (other.name.Equals("Coin_1"))
            {
                // Keeps the shared Coin_1 list in step with the objects that CreateGold's spawn
                // callback added.
                StaticData.currentToltalCoinList.Remove(other.gameObject);
            }
            if (other.gameObject.CompareTag(ObjectName.CoinTag))
            {
                int CollectionBuff_BackCoin = GameLogic.Instance.GetCollectionBuffResult(CollectionBuffType.BackCoin);
                int raiseOdds = (CollectionBuff_BackCoin * CommonConfig.BackCoinRate);
                // Range(0, 1001) gives 0 to 1000 and the test below is inclusive, so the chance is
                // (raiseOdds + 1) / 1001; raiseOdds 50 gives 51 in 1001, about 5%.
                int randValue = Random.Range(0, 1001);
                if (randValue <= raiseOdds)
                {
                    int coinValue = 0;
                    if (other.gameObject.name.CompareTo("Coin_1") == 0)
                    {
                        coinValue = 1;
                    }
                    else if (other.gameObject.name.CompareTo("Coin_2") == 0)
                    {
                        coinValue = 2;
                    }
                    else if (other.gameObject.name.CompareTo("Coin_3") == 0)
                    {
                        coinValue = 3;
                    }
                    else if (other.gameObject.name.CompareTo("Coin_5") == 0)
                    {
                        coinValue = 5;
                    }
                    else if (other.gameObject.name.CompareTo("Coin_10") == 0)
                    {
                        coinValue = 10;
                    }
                    // A coin name outside the five listed leaves coinValue at 0, yet the award
                    // calls and the effect still run.
                    StaticData.currentTotalCoins += coinValue;
                    Canvas_GameUI.Instance.showCoinNumber(StaticData.currentTotalCoins);
                    ExchangeAward.Instance.SetGoldNumber(coinValue);
                    ExchangeAward.Instance.GetCount(other.gameObject);
                    GameLogic.Instance.ShowBackCoinEffect(other.gameObject);
                }
            }
            // The object is returned for every listed tag, whether or not a refund happened.
            MyPool.ReturnObject(other.gameObject);
        }
    }
}
