/*
 * Renders an NPC's animation into a UI texture. PlayAnimation reads the NPC's dialog camera offset
 * and scale from the NPC table, then downloads clip1's bundle with its dependencies and continues
 * in InitCallback. The callback loads the clip and plays it as the only clip on this object's
 * SpriteAnimation. It then sizes and places the Camera2D found under the same parent and points
 * avatarTex at the render target of a camera under that parent. OnCloseSelf hides the parent,
 * releases that render texture and destroys this object.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class NPCAvatar : MonoBehaviour
{
	public UITexture avatarTex;
	
	private Camera2D camera2D;
	private UnityEngine.Camera cam;
	private SpriteAnimationClip clip;
    private SpriteRenderer render;
	
	Vector3 TexScale;
	public static readonly int MAX_TEXTURE = 416;
  	float m_Zoom = 1.0f;
  	
  	public int orthographicSize = 100;

  	int Dialog_x;
  	int Dialog_y;
  	float Dialog_Scale;
  	
	public void PlayAnimation(int npcID, string clip1, string clip2, ModelPlayer model)
    {
		// clip2 only counts toward this check, since only clip1 is ever downloaded; an npcID of
		// zero or less does nothing.
		if ( !string.IsNullOrEmpty(clip1 ) || !string.IsNullOrEmpty(clip2 ) )
		{
  			if (npcID > 0)
	  		{
	  			TexScale = avatarTex.gameObject.transform.localScale;
	  			
		        WDBSheetLine data = CDataMgr.NPC.GetData(npcID);
		        if (data != null)
		        {
		        	Dialog_x = data.GetData<int>(WDB_NpcField.Dialog_X);
		        	Dialog_y = data.GetData<int>(WDB_NpcField.Dialog_Y);
		        	Dialog_Scale = data.GetData<float>(WDB_NpcField.Dialog_Scale);
		    	}
				string strDownLoadPath = BundleManager.GetDownLoadAssetPath(clip1);
		        List<string> downLoadBundlePath = new List<string>();
		        if (!string.IsNullOrEmpty(strDownLoadPath))
		        {
		            downLoadBundlePath.Add(strDownLoadPath);
		        }
		        // The same list is passed as user data, so InitCallback reads the path back from
		        // it.
		        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(downLoadBundlePath, InitCallback, downLoadBundlePath);
	  		}
      	}
	}

	private void InitCallback(object user_data)
    {
        // Unity's overloaded null check is true once the object has been destroyed while the
        // download was pending.
        if (this == null || this.gameObject == null)
        {
            return;
        }

        List<string> list = user_data as List<string>;
        // An empty list means clip1 gave no download path, so there is no clip to load.
        string strClip = list.Count > 0 ? list[0] : null;
        if (!string.IsNullOrEmpty(strClip))
        {
            clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(strClip, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
            SpriteAnimation anim = this.gameObject.GetComponent<SpriteAnimation>();
            
            render = this.gameObject.GetComponent<SpriteRenderer>();
			if (anim != null && clip!=null)
			{
                render.scaleFactor = m_Zoom;
                Vector3 offset = Vector3.zero;
                
                // The active state is saved, forced on for playback and sizing, and restored at
                // the end.
                bool bActive = anim.transform.gameObject.activeSelf;
                anim.transform.gameObject.SetActive(true);
                
                anim.StopAll();
	    		anim.Clear();
                anim.AddClip(clip);
	       		anim.Play(clip.name);
           		anim.CalculateData();
	       		
                if (avatarTex != null)
                {
                    if (camera2D == null)
                    {
                        camera2D = this.gameObject.transform.parent.GetComponentInChildren<Camera2D>();
                    }

	       			// This uses the TexScale and Dialog values captured in PlayAnimation, so it
	       			// depends on that call having run first.
	       			ReSizeCameraScreen();
					CreateTexture();
                }
                
                // Moves the object down by half its bounding box height; e.g. a box 200 high
                // places it at y -100.
                offset.y -= render.boundingAABB.position.height / 2;
                
                this.gameObject.transform.localPosition = offset;
                
				anim.transform.gameObject.SetActive(bActive);
			}
        }
    }

    /// <summary>
    /// A height under 416 is raised to 416 with the aspect kept, so a 208 × 104 texture scale
    /// becomes 832 × 416; taller sizes stay as they are. The camera's orthographic size comes from
    /// the table's Dialog_Scale.
    /// </summary>
    void ReSizeCameraScreen()
    {
        float fScale = 1.0f;
        
        float width = TexScale.x * fScale;
        float height = TexScale.y * fScale;
        
        if (height < MAX_TEXTURE)
        {
        	width = width / height * MAX_TEXTURE;
        	height = MAX_TEXTURE;
        }
        
        camera2D.screenWidth = width;
        camera2D.screenHeight = height;
        
        camera2D.transform.localPosition = new Vector3(Dialog_x, Dialog_y, camera2D.transform.localPosition.z);
        
        camera2D.orthographicSize = Dialog_Scale;
    }

    void CreateTexture()
    {
        cam = this.gameObject.transform.parent.GetComponentInChildren<UnityEngine.Camera>();
	    avatarTex.material.mainTexture = cam.targetTexture;
    }
    
    void OnCloseSelf()
    {
    	this.gameObject.transform.parent.gameObject.SetActive(false);
    	
        // This uses cam, which CreateTexture sets during InitCallback when a clip loaded and
        // avatarTex was present.
        cam.targetTexture.Release();
        
        Destroy(this.gameObject);
    }
}
