/*
 * Raises the board for a set time. MoveUp adds 15 seconds plus the BoardTime collection buff to
 * StaticData.boardTime, so repeated calls stack. Update counts the time down and lowers the board
 * once it goes negative; MoveDown sets StaticData.isBoarding, which isBording clears.
 */
using UnityEngine;
public class Board : MonoBehaviour
{
    private static Board mInstance;

    public static Board Instance
    {
        get { return Board.mInstance; }
    }

    #region Variables
    private Animator mAnimator;

    private bool isUp = false;

    private AudioSource mAudioSource;

    #endregion


    #region Monobehavior
    void Awake()
    {
        Board.mInstance = this;
        mAnimator = this.GetComponent<Animator>();
        mAudioSource = this.GetComponent<AudioSource>();
    }
    void Update()
    {
        if (isUp)
        {
            StaticData.boardTime -= Time.deltaTime;
            if (StaticData.boardTime < 0)
            {
                isUp = false;
                StaticData.boardTime = 0;
                MoveDown();
            }
        }
    }

    #endregion

    #region public methods
    public void  MoveUp()
    {
        // Adding rather than assigning extends a board that is already up: 5 s left plus 15 plus a
        // buff of 3 gives 23 s.
        StaticData.boardTime  += 15 + GameLogic.Instance.GetCollectionBuffResult(CollectionBuffType.BoardTime);
        mAnimator.SetBool("isUp", true);
        isUp = true;
 
    }

    void MoveDown()
    {
        StaticData.isBoarding = true;
        mAnimator.SetBool("isUp", false);

        PlayerAnimator.Instance._playAttack(17);
    }

    public void isBording()
    {
        StaticData.isBoarding = false;
    }

    public void playLaBaAnim()
    {

        ViewMgr.Instance.ShowView(ObjectName._canvas_LaBa,null,null);
       

    }


    #endregion
}
