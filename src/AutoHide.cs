using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating "+n" hint: shows its count, rises while IsMove, and goes after a second.
/// </summary>
public class AutoHide : MonoBehaviour
{
    public Text text_Count;

    public bool IsMove { get; set; }

    private float mLife = 1f;

    public void Initialize(int count)
    {
        text_Count.text = "+" + count;
    }

    void Update()
    {
        if (IsMove)
        {
            transform.localPosition += Vector3.up * 50f * Time.deltaTime;
        }
        mLife -= Time.deltaTime;
        if (mLife <= 0)
        {
            Destroy(gameObject);
        }
    }
}
