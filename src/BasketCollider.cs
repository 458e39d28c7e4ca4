/*
 * Scores coins and magic coins that enter the basket trigger. Each one queues a VALUE_1 award that
 * Basket plays as a slot draw, adds a draw to ChouJiangCount, credits its value and plays a sound.
 */
using UnityEngine;

/// <summary>
/// 篮筐的碰撞体
/// </summary>
public class BasketCollider : MonoBehaviour
{
    #region Monobehaviors
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals(ObjectName.CoinTag) || other.gameObject.tag.Equals(ObjectName.MagicCoinTag))
        {
            if (other.name.Equals(ObjectName.Coin_1))
            {
                StaticData.currentToltalCoinList.Remove(other.gameObject);
            }

            StaticData.awardAnimaQueue.Enqueue(Constant.VALUE_1);
            StaticData.ChouJiangCount += 1;
            Canvas_BG.Instance.showStars(StaticData.ChouJiangCount);           

            StaticData.statisticsGetGoldCount();

            CalculateTotalCoin.addMagicOrCoin(other.gameObject);

            // Disabling the MeshCollider and dropping the coin 2 units keep it from triggering
            // again.
            other.gameObject.GetComponent<MeshCollider>().enabled = false;
            other.gameObject.transform.position += Vector3.down * 2f;

            AudioManager.Instance.PlayAudio(13, other.transform.position,0.2f);

            ExchangeAward.Instance.GetCount(other.gameObject);

            ExchangeAward.Instance.ShowSlotEffect();

            
        }

    }
    #endregion

}
