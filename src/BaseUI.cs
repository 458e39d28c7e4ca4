using UnityEngine;

/// <summary>
/// Base of every view: cached object and transform, and the hooks ViewMgr calls.
/// </summary>
public class BaseUI : MonoBehaviour
{
    private GameObject mCachedGameObject;
    private Transform mCachedTransform;

    public GameObject CachedGameObject
    {
        get
        {
            if (mCachedGameObject == null)
            {
                mCachedGameObject = gameObject;
            }
            return mCachedGameObject;
        }
    }

    public Transform CachedTransform
    {
        get
        {
            if (mCachedTransform == null)
            {
                mCachedTransform = transform;
            }
            return mCachedTransform;
        }
    }

    /// <summary>Once, when the view is loaded.</summary>
    public virtual void OnInitUI()
    {
    }

    /// <summary>Each time the view is shown.</summary>
    public virtual void OnShow()
    {
    }

    /// <summary>Each time the view is hidden.</summary>
    public virtual void OnHide()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public void Hide()
    {
        ViewMgr.Instance.HideView(CachedGameObject.name);
    }
}
