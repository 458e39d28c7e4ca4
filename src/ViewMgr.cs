/*
 * Keeps one view instance per name and drives BaseUI's OnInitUI, OnShow and OnHide. After the
 * one-frame wait, the coroutine builds a view only when none is cached, calls OnInitUI once per
 * instance, shows the view if asked and then calls Succeed. Two requests for one name in the same
 * frame make one instance, because whichever coroutine runs first caches it without yielding
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each view from Resources/UI once, shows and hides it. Loading takes a frame, as an
/// asynchronous load does: the view and the listener's answer come in the next frame.
/// </summary>
public class ViewMgr
{
    public interface IShowViewListener
    {
        void Succeed(BaseUI view);
        void Failure();
    }

    private static ViewMgr mInstance = new ViewMgr();

    public static ViewMgr Instance
    {
        get { return mInstance; }
    }

    private Dictionary<string, BaseUI> mViews = new Dictionary<string, BaseUI>();

    /// <summary>Runs the loads.</summary>
    private class Loader : MonoBehaviour
    {
    }

    private Loader mLoader;

    public void ShowView(string name, Transform parent, IShowViewListener listener, bool show = true)
    {
        if (mLoader == null)
        {
            mLoader = new GameObject("ViewMgr").AddComponent<Loader>();
        }
        mLoader.StartCoroutine(Load(name, parent, listener, show));
    }

    private IEnumerator Load(string name, Transform parent, IShowViewListener listener, bool show)
    {
        yield return null;
        BaseUI view;
        // A cached view that has been destroyed counts as null, so it is built again and replaces
        // the cache entry.
        if (!mViews.TryGetValue(name, out view) || view == null)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/" + name);
            if (prefab == null)
            {
                if (listener != null)
                {
                    listener.Failure();
                }
                yield break;
            }
            GameObject go = Object.Instantiate(prefab);
            go.name = name;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            view = go.GetComponent<BaseUI>();
            mViews[name] = view;
            view.OnInitUI();
            // With show false, the view is built and initialised but left inactive without OnShow,
            // and Succeed is still called.
            if (!show)
            {
                go.SetActive(false);
            }
        }
        if (show)
        {
            view.CachedGameObject.SetActive(true);
            view.OnShow();
        }
        if (listener != null)
        {
            listener.Succeed(view);
        }
    }

    public void HideView(string name)
    {
        BaseUI view;
        // Does nothing for a name never loaded, destroyed or already hidden, so OnHide runs once
        // per visible period.
        if (mViews.TryGetValue(name, out view) && view != null && view.CachedGameObject.activeSelf)
        {
            view.CachedGameObject.SetActive(false);
            view.OnHide();
        }
    }
}
