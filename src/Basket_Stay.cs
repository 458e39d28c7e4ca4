/*
 * Nudges tagged objects resting on this collider toward -z. Contacts are listed, and while the
 * list is non-empty IsStay moves each one 0.02 units every 0.05 s, which is 0.4 units per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class Basket_Stay : MonoBehaviour
{
    private List<GameObject> goList = new List<GameObject>();
    #region monobehavior

    void IsStay()
    {
        foreach (GameObject go in goList)
        {
            go.transform.position -= Vector3.forward * 0.02f;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (PlayerPrefs.GetInt("playerGuide") != Constant.VALUE_1)
        {
            return;
        }
        if (col.gameObject.CompareTag(ObjectName.CoinTag) || col.gameObject.CompareTag(ObjectName.MagicCoinTag) || col.gameObject.CompareTag("Cake")
            || col.gameObject.CompareTag("meteorolite") || col.gameObject.CompareTag("Inhale") || col.gameObject.CompareTag("Pebble"))
        {
            goList.Add(col.gameObject);
            // The repeating call starts only when the first object arrives and stops when the last
            // leaves, so one timer serves all of them.
            if (goList.Count == 1)
            {
                InvokeRepeating("IsStay", 0.05f, 0.05f);
            }
        }

    }
    void OnCollisionExit(Collision col)
    {
        if (goList.Remove(col.gameObject) && goList.Count == 0)
        {
            CancelInvoke("IsStay"); 
        }


    }


    #endregion

}
