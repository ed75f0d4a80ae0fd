using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Helpers on game objects: showing, hiding and destroying them, finding or adding components,
/// children from prefabs and drag links. A null object is ignored by the show and hide helpers.
/// </summary>
public static class GameObjectOperator
{
    public static void SetGameObjectActive(this GameObject go)
    {
        if (go != null && !go.activeSelf)
        {
            go.SetActive(true);
        }
    }

    public static void SetGameObjectActive(this Component comp)
    {
        if (comp != null)
        {
            SetGameObjectActive(comp.gameObject);
        }
    }

    public static void SetGameObjectUnActive(this GameObject go)
    {
        if (go != null && go.activeSelf)
        {
            go.SetActive(false);
        }
    }

    public static void SetGameObjectUnActive(this Component comp)
    {
        if (comp != null)
        {
            SetGameObjectUnActive(comp.gameObject);
        }
    }

    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    /// <summary>
    /// The first T on go or under it, inactive children included.
    /// </summary>
    public static T GetComponentInChildren<T>(GameObject go) where T : Component
    {
        return go.GetComponentInChildren<T>(true);
    }

    public static T[] GetComponentsInChildren<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>(true);
    }

    /// <summary>
    /// The first T under go, go itself left out.
    /// </summary>
    public static T GetOnlyCompnentInChildren<T>(GameObject go) where T : Component
    {
        foreach (T comp in go.GetComponentsInChildren<T>(true))
        {
            if (comp.gameObject != go)
            {
                return comp;
            }
        }
        return null;
    }

    public static GameObject AddChild(GameObject parent)
    {
        return NGUITools.AddChild(parent);
    }

    /// <summary>
    /// A copy of prefab under parent, keeping the prefab's scale.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return NGUITools.AddChildNotLoseScale(parent, prefab);
    }

    /// <summary>
    /// Dragging cell drags target (the list that holds it).
    /// </summary>
    public static void DragObjectConnectToTarget(GameObject target, GameObject cell)
    {
        cell.GetOrAddComponent<UIDragObject>().DragObjectConnectToTarget(target);
    }

    public static void DragObjectConnectToTarget(UIDragObject drag, GameObject target, float scaleY, bool restrictWithinPanel, bool backTop, bool enabled)
    {
        drag.DragObjectConnectToTarget(target, scaleY);
        drag.restrictWithinPanel = restrictWithinPanel;
        drag.backTop = backTop;
        drag.enabled = enabled;
    }

    /// <summary>
    /// The screen in UI units: the UI is laid out one unit a pixel.
    /// </summary>
    public static Vector3 GetScreenSize()
    {
        return new Vector3(Screen.width, Screen.height, 0f);
    }

    /// <summary>
    /// The combine effect played over go at the given scale; it removes itself when done.
    /// </summary>
    public static void PlayGemCombineEffect(GameObject go, Vector3 scale)
    {
        GameObject effect = NGUITools.AddParticleByName("GemCombine", go);
        effect.transform.localScale = new Vector3(scale.x, scale.y, 1f);
        GameObject.Destroy(effect, 2f);
    }

    /// <summary>
    /// Destroys each object of the list that still stands, then empties the list.
    /// </summary>
    public static void DestroyAll(List<GameObject> objs)
    {
        foreach (GameObject o in objs)
        {
            if (o != null)
            {
                UnityEngine.Object.Destroy(o);
            }
        }
        objs.Clear();
    }

    /// <summary>
    /// The common bag with a close button under parent, driven by a component of bagType.
    /// </summary>
    public static GameObject MakeCommonBackBag(GameObject parent, Type bagType)
    {
        GameObject bag = NGUITools.AddChildByPath("HeroCommon/CommonBackCloseBag", parent);
        bag.AddComponent(bagType);
        return bag;
    }
}
