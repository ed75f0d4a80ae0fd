/*
 * Keeps one scene root object named by the Scene constant, built empty by Create or instantiated
 * from a prefab by Load, and finds it again later by name through GameObject.Find. Load sets
 * sprite update and animation modes on the Near, Middle and Far layers, and outside the editor
 * strips DepthModify and may strip layer animations. UpdateScene places Middle and Far from the
 * Camera2D position and stores layer positions and Near's MoveRange bounds in static fields. When
 * Load is asked for the level already loaded, UpdateScenePost writes those stored values back
 * instead of reloading.
 */
using UnityEngine;
using System;
using EasyMotion2D;

public class LevelMgr
{
	public const string Scene = "Scene";
	/// <summary>
	/// Set only after a successful Load and cleared by Close and CloseMap; Load compares against it
	/// to decide whether to reuse the current root.
	/// </summary>
	public static string LevelName;
	
	/// <summary>
	/// MoveRange found on the Near layer, refreshed by UpdateScene and UpdateScenePost; Close sets
	/// it to null but CloseMap leaves it.
	/// </summary>
	public static MoveRange gMoveRange;
    /// <summary>
    /// Written by Load and UpdateScene and restored by UpdateScenePost; if UpdateScene finds no
    /// Camera2D they keep their previous values.
    /// </summary>
    static Vector3 m_SceneVet = Vector3.zero;
    static Vector3 m_NearVet = Vector3.zero;
    static Vector3 m_MiddleVet = Vector3.zero;
    static Vector3 m_FarVet = Vector3.zero;
    /// <summary>
    /// Near's MoveRange bounds, copied out by UpdateScene and copied back by UpdateScenePost.
    /// </summary>
    static int m_left = 0;
    static int m_right = 0;

    /// <summary>
	/// 创建
	/// </summary>
	public static void Create()
	{
        //auto close
		Close();
        //create scene
		GameObject scene = new GameObject(Scene);
		// Load removes this same component from instantiated scenes when not running in the
		// editor.
		scene.AddComponent("DepthModify");

        //near
		GameObject goNear = new GameObject("Near");
		// UpdateScene reads the left and right bounds from this MoveRange; the two children added
		// below are empty objects named NearFront and NearBehind.
		goNear.AddComponent("MoveRange");
		goNear.transform.parent = scene.transform;
        GameObject obj = GameObjectOperator.AddChild(goNear);
        obj.name = "NearFront";
        obj = GameObjectOperator.AddChild(goNear);
        obj.name = "NearBehind";

        //middle
		GameObject middle = new GameObject("Middle");
		// These speeds are parallax factors in UpdateScene: with camera x 1480 and screenWidth
		// 960, Middle x becomes (1480 - 480) * 0.8 = 800.
		Scroll scroll = middle.AddComponent("Scroll") as Scroll;
		scroll.m_ScrollSpeedX = 0.8f;
        scroll.m_ScrollSpeedY = 0.1f;
		middle.transform.parent = scene.transform;

		//far
		GameObject goFar = new GameObject("Far");
		goFar.transform.parent = scene.transform;

	}
	/// <summary>
	/// 关闭地图
	/// </summary>
	public static void Close()
	{
        // DestroyImmediate removes the old root in the same frame, so Create and Load, which call
        // Close and then make a new root with the same name, cannot find the old one.
        gMoveRange = null;
		GameObject scene = GameObject.Find(Scene);
		if(scene != null)
		{
			UnityEngine.Object.DestroyImmediate(scene);
			GC.Collect();
      	}
		LevelName = null;
    }

    /// <summary>
    /// Unlike Close, uses deferred Destroy, so the root stays findable until the frame ends, and
    /// gMoveRange is left set.
    /// </summary>
    public static void CloseMap()
    {
        GameObject scene = GameObject.Find(Scene);
        if (scene != null)
        {
            UnityEngine.Object.Destroy(scene);
        }
        LevelName = null;
    }

    static private void SetUpdateMode(string str, SpriteRendererUpdateMode mode)
    {
        // Finds the layer by name anywhere in the scene; inactive renderers are included.
        GameObject goRoot = GameObject.Find(str);
        if (goRoot != null)
        {
            SpriteRenderer[] spriteRenderers = goRoot.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (SpriteRenderer item in spriteRenderers)
            {
                item.updateMode = mode;
            }
        }
    }

    static private void RemoveAnimation(string node)
    {
        GameObject goRoot = GameObject.Find(node);
        if (goRoot != null)
        {
            SpriteAnimation[] spriteAnimations = goRoot.GetComponentsInChildren<SpriteAnimation>(true);
            for (int i = 0; i < spriteAnimations.Length; i++)
            {
                SpriteAnimation spriteAnimation = spriteAnimations[i];
                // Detaching takes the object out of the layer hierarchy at once, while Destroy
                // itself completes later in the frame.
                spriteAnimation.gameObject.transform.parent = null;
                GameObject.Destroy(spriteAnimation.gameObject);
            }
        }
    }

    static public void SetAnimateMode(string str)
    {
        GameObject goRoot = GameObject.Find(str);
        if (goRoot != null)
        {
            // Inactive children are included, so hidden animations are also set to play on their
            // own.
            SpriteAnimation[] spriteAnimations = goRoot.GetComponentsInChildren<SpriteAnimation>(true);
            foreach (SpriteAnimation item in spriteAnimations)
            {
                item.autoApplyAfterUpdate = true;
                item.playAutomatically = true;
                item.updateMode = SpriteRendererUpdateMode.OnUpdate;
            }
        }
    }
	/// <summary>
	/// 加载地图
	/// </summary>
	public static GameObject Load(string strLevel,GameObject prefab = null)
	{
		//close
        GameObject scene = GameObject.Find(Scene);
		// Same level with a live root: reuse it and restore the stored positions rather than
		// instantiating again.
		if (LevelName == strLevel && scene != null)
        {
            UpdateScenePost();
            return scene;
		}
        Close();
		if (prefab == null)
		{
            // The level name doubles as a Resources path; if nothing loads, null is returned after
            // Close has already removed the previous scene.
            prefab = UnityEngine.Resources.Load(strLevel) as GameObject;
		}
		if(prefab == null)
		{
			return null;
		}
		scene = UnityEngine.Object.Instantiate(prefab) as GameObject;
		scene.name = Scene;
        m_SceneVet = scene.transform.position;

        // Near renderers use Constant while Middle and Far use OnUpdate.
        SetUpdateMode("Near", SpriteRendererUpdateMode.Constant);
        SetUpdateMode("Middle", SpriteRendererUpdateMode.OnUpdate);
        SetUpdateMode("Far", SpriteRendererUpdateMode.OnUpdate);

        SetAnimateMode("Near");
        SetAnimateMode("Middle");
        SetAnimateMode("Far");

        //正式开启深度不计算功能
        if (!Application.isEditor)
        {
            // Outside the editor the loaded root loses DepthModify, and layer animations are
            // destroyed unless the performance flag keeps them.
            DepthModify depthModify = scene.GetComponent<DepthModify>();
            if (depthModify != null)
            {
                GameObject.Destroy(depthModify);
            }
            if (!Client.PerformanceManager.NotDestroySceneAnimation)
            {
                RemoveAnimation("Far");
                RemoveAnimation("Middle");
                RemoveAnimation("Near");
            }
        }

        // LevelName is set only here, after a successful instantiate, so failed loads leave it
        // null.
        LevelName = strLevel;
        UpdateScene();

		return scene;
	}

    /// <summary>
    /// Restores what Load and UpdateScene stored; each layer is skipped if not found.
    /// </summary>
    static void UpdateScenePost()
    {
        GameObject sceneRoot = GameObject.Find(Scene);
        if (null != sceneRoot)
        {
            sceneRoot.transform.position = m_SceneVet;
        }

        GameObject goNear = GameObject.Find("Near");
        if (goNear != null)
        {
            goNear.transform.position = m_NearVet;

            gMoveRange = goNear.GetComponent<MoveRange>();
            if (gMoveRange != null)
            {
                gMoveRange.left = m_left;
                gMoveRange.right = m_right;
            }
        }

        GameObject middle = GameObject.Find("Middle");
		if(middle != null)
		{
			middle.transform.position = m_MiddleVet;
		}

		GameObject goFar = GameObject.Find ("Far");
		if(goFar != null)
		{
			goFar.transform.position = m_FarVet;
		}
    }

    public static void UpdateScene()
    {
        // Does nothing without a Camera2D; Near is only read here, never moved.
        GameObject go = GameObject.Find("Camera2D");
        if (go != null)
        {
            Camera2D c2d = go.GetComponent<Camera2D>();
            Vector3 v3 = c2d.transform.position;

            GameObject goNear = GameObject.Find("Near");
            if (goNear != null)
            {
                m_NearVet = goNear.transform.position;

                gMoveRange = goNear.GetComponent<MoveRange>();
                if (gMoveRange != null)
                {
                    m_left = gMoveRange.left;
                    m_right = gMoveRange.right;
                }
            }

            GameObject middle = GameObject.Find("Middle");
            if (middle != null)
            {
                Scroll scroll = middle.GetComponent<Scroll>();
                // Expects Middle to carry Scroll. y is clamped to 0..20: camera y 370 with
                // screenHeight 540 gives (370 - 270) * 0.1 = 10.
                middle.transform.position = new Vector3((v3.x - (float)c2d.screenWidth * 0.5f) * scroll.m_ScrollSpeedX, Mathf.Clamp((v3.y - (float)c2d.screenHeight * 0.5f) * scroll.m_ScrollSpeedY, 0, 20), 0f);

                m_MiddleVet = middle.transform.position;
            }

            GameObject goFar = GameObject.Find("Far");
            if (goFar != null)
            {
                // Far tracks the camera's left edge one to one, with y and z fixed at zero.
                goFar.transform.position = new Vector3(v3.x - (float)c2d.screenWidth * 0.5f, 0f, 0f);

                m_FarVet = goFar.transform.position;
            }
        }
    }
	/// <summary>
	/// 储存地图
	/// </summary>
	public static GameObject Save()
	{
		GameObject goScene = GameObject.Find(Scene);
        if (goScene != null)
        {
            // Every layer goes to OnUpdate, but animation is re-enabled only on Middle and Near;
            // returns the root, or null if there is none.
            SetUpdateMode("Far", SpriteRendererUpdateMode.OnUpdate);
            SetUpdateMode("Middle", SpriteRendererUpdateMode.OnUpdate);
            SetUpdateMode("Near", SpriteRendererUpdateMode.OnUpdate);

            SetAnimateMode("Middle");
            SetAnimateMode("Near");
        }
		return goScene;
	}


}
