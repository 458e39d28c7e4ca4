using UnityEngine;

/// <summary>
/// The character beside the table: attacks when a prop is used (by prop id) and gets angry when
/// one is missing.
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
    private static PlayerAnimator mInstance;

    public static PlayerAnimator Instance
    {
        get { return mInstance; }
    }

    private Animator mAnimator;

    void Awake()
    {
        mInstance = this;
        mAnimator = GetComponent<Animator>();
    }

    public void playAttack(int id)
    {
        mAnimator.SetInteger("attackId", id);
        mAnimator.SetBool("isAttack", true);
    }

    /// <summary>The attack of that prop ends.</summary>
    public void _playAttack(int id)
    {
        if (mAnimator.GetInteger("attackId") == id)
        {
            mAnimator.SetBool("isAttack", false);
        }
    }

    public void playAnger()
    {
        mAnimator.SetBool("isAnger", true);
    }

    public void _playAnger()
    {
        mAnimator.SetBool("isAnger", false);
    }
}
