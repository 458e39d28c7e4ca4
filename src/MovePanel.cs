using UnityEngine;

/// <summary>
/// The pusher: moves to and fro on the table, reaching further while the push prop runs.
/// </summary>
public class MovePanel : MonoBehaviour
{
    private Transform m_transform;
    private float startZ;
    private int direction = 1;
    private const float Speed = 0.5f;
    private const float Length = 1f;
    private const float MoreLength = 2f;

    void Start()
    {
        m_transform = transform;
        startZ = m_transform.localPosition.z;
    }

    void FixedUpdate()
    {
        float length = StaticData.isMoreMovePanelLength ? MoreLength : Length;
        Vector3 pos = m_transform.localPosition;
        pos.z += direction * Speed * Time.deltaTime;
        if (pos.z >= startZ + length)
        {
            pos.z = startZ + length;
            direction = -1;
        }
        else if (pos.z <= startZ)
        {
            pos.z = startZ;
            direction = 1;
        }
        m_transform.localPosition = pos;
        moreLength();
    }

    /// <summary>Runs the push prop's time down, as Basket.moreWidth does for the basket.</summary>
    private void moreLength()
    {
        if (StaticData.isMoreMovePanelLength)
        {
            StaticData.movePanelTime -= Time.deltaTime;
            if (StaticData.movePanelTime < 0)
            {
                StaticData.isMoreMovePanelLength = false;
                StaticData.movePanelTime = 0;
                PlayerAnimator.Instance._playAttack(18);
            }
        }
    }
}
