/*
 * Sets the scene's background decorations. On Awake it finds named child renderers under this
 * panel, caches four of them, and picks their sprites from InitResources according to
 * StaticData.BGType. ChangeSprite_panel can be called again later to reapply the choice, and
 * ChangeBGByDoubleType sets the main background sprite. The static Instance is assigned in Awake,
 * so it is null before this panel has awoken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Canvas_Panel : BaseUI 
{
    private static Canvas_Panel mInstance;
    public SpriteRenderer sprite_BG; 

    /// <summary>
    /// Child names looked up in Awake. Awake matches results against these indices, so the order
    /// matters; bg1 at index 0 is found but not cached.
    /// </summary>
    private string[] mFindGameobjectNames = { "bg1", "zhuzhi_1", "zhuzhi_2", "xiushi_1", "xiushi_2" };
    private SpriteRenderer zhuzhi_1;
    private SpriteRenderer zhuzhi_2;
    private SpriteRenderer xiushi_1;
    private SpriteRenderer xiushi_2;

    /// <summary>
    /// 获取实例.
    /// </summary>
    /// <value>The instance.</value>
    public static Canvas_Panel Instance
    {
        get { return mInstance; }
    }
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        mInstance = this;

        List<Transform> _transforms = new List<Transform>();
        // Collects the matching transforms under CachedTransform, then matches each back to its
        // name. A missing child just leaves its field null.
        CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames), CachedTransform, ref _transforms);
        for (int i = 0; i < _transforms.Count; ++i)
        {
            if (_transforms[i].name.CompareTo(mFindGameobjectNames[0]) == 0)
            {
                continue;
                
            }
            else if (_transforms[i].name.CompareTo(mFindGameobjectNames[1]) == 0)
            {
                zhuzhi_1 = _transforms[i].GetComponent<SpriteRenderer>();
            }
            else if (_transforms[i].name.CompareTo(mFindGameobjectNames[2]) == 0)
            {
                zhuzhi_2 = _transforms[i].GetComponent<SpriteRenderer>();
            }
            else if (_transforms[i].name.CompareTo(mFindGameobjectNames[3]) == 0)
            {
                xiushi_1 = _transforms[i].GetComponent<SpriteRenderer>();
            }
            else if (_transforms[i].name.CompareTo(mFindGameobjectNames[4]) == 0)
            {
                xiushi_2 = _transforms[i].GetComponent<SpriteRenderer>();
            }
        }
        // Applies the current background tier right after the renderers are cached.
        ChangeSprite_panel();
    }
    public void ChangeSprite_panel()
    {
        // Does nothing unless all four renderers were found.
        if (zhuzhi_1 && zhuzhi_2 && xiushi_1 && xiushi_2)
        {
            // The x scale of xiushi_1 is forced positive first, so the tiers that flip it can run
            // any number of times without toggling. For example, x = 1 becomes -1 on medium, and a
            // later call resets it to 1 before flipping again.
            xiushi_1.gameObject.transform.localScale = new Vector3(Mathf.Abs (xiushi_1.gameObject.transform.localScale.x ), xiushi_1.gameObject.transform.localScale.y, xiushi_1.gameObject.transform.localScale.z);
            // Each tier puts the same sprite from zhuzhis[0..4] on both zhuzhi renderers. Medium,
            // large and extralarge add decorations from index 0, 1 and 2 of the xiushis arrays,
            // while small and superlarge clear them. A BGType that matches no case leaves the
            // sprites as they were.
            switch (StaticData.BGType)
            {
                case (int)StaticData.BGTypeIconType.small:
                    zhuzhi_1.sprite = InitResources.Instance.zhuzhis[0];
                    zhuzhi_2.sprite = InitResources.Instance.zhuzhis[0];
                    // A SpriteRenderer with a null sprite draws nothing.
                    xiushi_1.sprite = null;
                    xiushi_2.sprite = null;
                    break;
                case (int)StaticData.BGTypeIconType.medium:
                    zhuzhi_1.sprite = InitResources.Instance.zhuzhis[1];
                    zhuzhi_2.sprite = InitResources.Instance.zhuzhis[1];
                    xiushi_1.sprite = InitResources.Instance.xiushis_1[0];
                    xiushi_2.sprite = InitResources.Instance.xiushis_2[0];
                    // Mirrors xiushi_1 horizontally for this tier, as extralarge also does.
                    xiushi_1.gameObject.transform.localScale = new Vector3(-xiushi_1.gameObject.transform.localScale.x, xiushi_1.gameObject.transform.localScale.y, xiushi_1.gameObject.transform.localScale.z);
                    break;
                case (int)StaticData.BGTypeIconType.large:
                    zhuzhi_1.sprite = InitResources.Instance.zhuzhis[2];
                    zhuzhi_2.sprite = InitResources.Instance.zhuzhis[2];
                    xiushi_1.sprite = InitResources.Instance.xiushis_1[1];
                    xiushi_2.sprite = InitResources.Instance.xiushis_2[1];
                    break;
                case (int)StaticData.BGTypeIconType.extralarge:
                    zhuzhi_1.sprite = InitResources.Instance.zhuzhis[3];
                    zhuzhi_2.sprite = InitResources.Instance.zhuzhis[3];
                    xiushi_1.sprite = InitResources.Instance.xiushis_1[2];
                    xiushi_2.sprite = InitResources.Instance.xiushis_2[2];
                    xiushi_1.gameObject.transform.localScale = new Vector3(-xiushi_1.gameObject.transform.localScale.x, xiushi_1.gameObject.transform.localScale.y, xiushi_1.gameObject.transform.localScale.z);
                    break;
                case (int)StaticData.BGTypeIconType.superlarge:
                    zhuzhi_1.sprite = InitResources.Instance.zhuzhis[4];
                    zhuzhi_2.sprite = InitResources.Instance.zhuzhis[4];
                    xiushi_1.sprite = null;
                    xiushi_2.sprite = null;
                    break;
            }
        }
    }

    /// <summary>
    /// Changes the background sprite.
    /// </summary>
    public void ChangeBGByDoubleType(DoubleType type)
    {
        if (sprite_BG == null)
        {
            return;
        }
        // The type argument is not read, so every call loads the same sprite from Resources; a
        // missing asset yields null.
        sprite_BG.sprite = Resources.Load<Sprite>("UI/BackGround/BG_Normal");
    }
}
