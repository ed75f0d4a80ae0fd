/*
 * Caches one shared Material per texture name for NGUI UITextures and fills it from a downloaded
 * asset bundle. The first request creates the material with a default icon, registers it as not
 * loaded and starts the download. Requests made before the download finishes are queued, and those
 * made after it finishes are resized and called back at once. When the download completes, the
 * texture is put into the material and every waiting UITexture is re-enabled and resized, and its
 * callback is run. ReleaseMaterial and ReleaseAll destroy the cached materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureMgr : Singleton<TextureMgr>
{
	public enum TextureResizeType
	{
		NotResize,
		ResizeBasedOnOrigin,
	    ResizeBasedOnWidth,
	    ResizeBasedOnHeight
	}

	public delegate void FinishLoadTexCallBack();

	private class MaterialData
	{
		public Material Material;
		public bool HasLoaded = false;
		public List<UITextureContainer> WaitCallBackList;
	}
	/// <summary>
	/// Keyed by texture name, not path, so two paths with the same name share one material.
	/// </summary>
	private Dictionary<string, MaterialData> mTextures;
	
	public TextureMgr()
	{
		mTextures = new Dictionary<string, MaterialData>();
	}

	/// <summary>
	/// Does a linear scan comparing each cached material with mat; a null mat returns false.
	/// </summary>
	public bool CheckIfInMgr(Material mat)
	{
		if (mat == null)
			return false;
		foreach(MaterialData data in mTextures.Values)
		{
			if(data.Material != null && data.Material.Equals(mat))
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// The cache key is the file-name part of PathName without postfix, and the bundle path is
    /// "Assets/" + PathName + postfix.
    /// </summary>
    public Material GetMaterialPath( string PathName, UITexture text, TextureResizeType resizeType = TextureResizeType.NotResize,bool needShowDefaultPic = false, string postfix = ".png",FinishLoadTexCallBack loadedCb = null)
    {
        string TexPath = "Assets/" + PathName + postfix;
        string textname = GetFileName(PathName);
        return GetMaterialBase(textname, TexPath, text, resizeType, needShowDefaultPic,loadedCb);
    }

    string GetFileName(string path)
    {
        return System.IO.Path.GetFileName(path);
    }

    /// <summary>
    /// The bundle path is only TextName + ".png", with no folder prefix.
    /// </summary>
    public Material GetMonsterMaterial(string TextName, UITexture text, TextureResizeType resize, FinishLoadTexCallBack loadedCb)
    {
        string textName = TextName + ".png";
        return GetMaterialBase(TextName, textName, text, resize,true, loadedCb);
    }
	
	public Material GetMaterial( string TextName, UITexture text, FinishLoadTexCallBack loadedCb = null)
	{
		string TexPath = "Assets/Textures/UI/Icon/" + TextName + ".png";
		return GetMaterialBase( TextName, TexPath, text,TextureResizeType.NotResize, true, loadedCb);
	}

    /// <summary>
    /// No extension is appended, so TextName must include its own.
    /// </summary>
    public Material GetOtherMaterial( string TextName, UITexture text, TextureResizeType resize = TextureResizeType.NotResize )
    {
        string TexPath = "Assets/Textures/UI/Other/" + TextName;
        return GetMaterialBase(TextName, TexPath, text, resize, true, null);
    }

	public Material GetOtherMaterial( string TextName, UITexture text, TextureResizeType resize, FinishLoadTexCallBack loadedCb )
	{
		string TexPath = "Assets/Textures/UI/Other/" + TextName;
        return GetMaterialBase(TextName, TexPath, text, resize, true, loadedCb);
    }
	
	public Material GetMaterialSkill( string TextName, UITexture text )
	{
		string TexPath = "Assets/Textures/UI/SkillIcon/" + TextName + ".png";
        return GetMaterialBase(TextName, TexPath, text, TextureResizeType.NotResize, true, null);
	}

    public Material GetMaterialFairyHead(string TextName, UITexture text, TextureResizeType resizeType = TextureResizeType.NotResize)
    {
        string TexPath = "Assets/Textures/UI/HeadImg/Monster/" + TextName + ".png";
        
        return GetMaterialBase(TextName, TexPath, text, resizeType, true, null);
    }

    /// <summary>
    /// Every caller with the same textname gets the same Material instance, and the first caller's
    /// pathname decides what is downloaded. When needShowDefaultPic is false, the UITexture stays
    /// disabled until the load finishes; when it is true, the default icon shows meanwhile.
    /// </summary>
    public Material GetMaterialBase( string textname, string pathname, UITexture uiTexture, TextureResizeType resizeType, bool needShowDefaultPic, FinishLoadTexCallBack loadedCb = null)
	{
		if( mTextures.ContainsKey(textname) )
		{
			MaterialData matData = null;
			mTextures.TryGetValue(textname, out matData);

            // Still loading: the request is queued so the download callback can enable it, resize
            // it and run its callback.
            if (!matData.HasLoaded)
            {
                //texture需要调整尺寸，缓存起来
                if (matData.WaitCallBackList == null)
                    matData.WaitCallBackList = new List<UITextureContainer>();

                UITextureContainer con = new UITextureContainer();
                con.Texture = uiTexture;
                con.NeedShowDefaultPic = needShowDefaultPic;
                con.ResizeType = resizeType;
                con.LoadedCallback = loadedCb;
                matData.WaitCallBackList.Add(con);

                if (!needShowDefaultPic && uiTexture != null)
                {
                    uiTexture.enabled = false;
                }

                // This resize uses whatever mainTexture is current, which is still the default
                // icon; the download callback resizes again against the real texture.
                if (uiTexture != null)
                    ResizeUITexture(matData.Material, uiTexture, resizeType);
            }
            else
            {
                // Already loaded: resizing and the callback happen synchronously, before this
                // method returns.
                if (uiTexture != null)
                    ResizeUITexture(matData.Material, uiTexture, resizeType);

                if( loadedCb != null )
                {
                    loadedCb();
                }
            }
            

			if ( uiTexture != null )
			{
				uiTexture.material = matData.Material;
			}

			return matData.Material;
		}
		else
		{
			// First request for this name: a new material that shows the default icon until the
			// bundle arrives.
			Shader s = Shader.Find("Unlit/Transparent Colored");
			Material mat = new Material(s);
			
			mat.mainTexture = Resources.Load("DefaultAsset/icon/Default_icon") as Texture;
			MaterialData matD = new MaterialData();
			matD.Material = mat;
            matD.HasLoaded = false;

            // uiTexture may be null here, as the later check also allows.
            if (!needShowDefaultPic && uiTexture != null)
            {
                uiTexture.enabled = false;
            }

			// The entry is registered before the download starts, so requests arriving meanwhile
			// take the queued branch.
			mTextures.Add(textname, matD);
			
			List<string> bundles = new List<string>();
			bundles.Add(pathname);
			
			Client.Instance.BundleManager.DownLoadBundlesAndDependency(bundles, 
			        delegate(object data)
			        {
			            MaterialData mData = null;
			            // If the entry was released before the download finished, the lookup
			            // fails, and no texture is applied and no callback runs.
			            if (mTextures.ContainsKey(textname))
			            {
			                mTextures.TryGetValue(textname, out mData);
			            }
			
			            if (mData != null)
			            {
                            // The texture is loaded from the bundle into the shared material, and
                            // then the bundle is destroyed.
                            mData.Material.mainTexture = Client.Instance.BundleManager.LoadBundleResource(pathname, string.Empty, true, typeof(Object)) as Texture;
                            Client.Instance.BundleManager.DestroyBundle(pathname);
			                mData.HasLoaded = true;

                            // The first requester's UITexture is updated first, then each queued
                            // one with its callback; the first requester's own callback runs last.
                            SetPicCallback_Impl(uiTexture, mData, resizeType, needShowDefaultPic);

                            if (mData.WaitCallBackList != null)
                            {
                                for (int i = 0; i < mData.WaitCallBackList.Count; i++)
                                {
                                    SetPicCallback_Impl(mData.WaitCallBackList[i].Texture, mData, mData.WaitCallBackList[i].ResizeType, mData.WaitCallBackList[i].NeedShowDefaultPic);

                                    if( mData.WaitCallBackList[i].LoadedCallback != null )
                                    {
                                        mData.WaitCallBackList[i].LoadedCallback();
                                    }
                                }

                                mData.WaitCallBackList.Clear();
                            }

                            if (loadedCb != null)
                            {
                                loadedCb();
                            }
			            }
			        },
			        null);
			
			if ( uiTexture != null )
			{
				uiTexture.material = mat;
			}
			
			return mat;
		}
	}

    /// <summary>
    /// Re-enables the texture only if it was hidden for loading, marks it changed and sets its
    /// panel's ChangeMtl flag. It then resizes against the loaded texture.
    /// </summary>
    void SetPicCallback_Impl(UITexture uiTex, MaterialData matData, TextureResizeType resizeType, bool needShowDefaultPic)
    {
        if (uiTex != null)
        {
            if (!needShowDefaultPic)
            {
                uiTex.enabled = true;
            }

            uiTex.MarkAsChanged();
            if( uiTex.panel != null )
                uiTex.panel.ChangeMtl = true;

            ResizeUITexture(matData.Material, uiTex, resizeType);
        }
    }

    /// <summary>
    /// Changes only x and y of localScale. Origin sets them to the pixel size. Width keeps x and
    /// sets y to x / width * height, so x 100 with a 200×50 texture gives y 25. Height works the
    /// other way. If the material has no texture, the scale is left as it is.
    /// </summary>
    void ResizeUITexture(Material newMat, UITexture texture, TextureResizeType resizeType)
    {
        Vector3 scale = texture.transform.localScale;

        if (newMat.mainTexture != null)
        {
            switch (resizeType)
            {
                case TextureResizeType.ResizeBasedOnOrigin:
                    scale.x = newMat.mainTexture.width;
                    scale.y = newMat.mainTexture.height;
                    break;

                case TextureResizeType.ResizeBasedOnWidth:
                    scale.y = scale.x / newMat.mainTexture.width * newMat.mainTexture.height;
                    break;

                case TextureResizeType.ResizeBasedOnHeight:
                    scale.x = scale.y / newMat.mainTexture.height * newMat.mainTexture.width;
                    break;
            }
        }

        texture.transform.localScale = scale;
    }
	
	/// <summary>
	/// The destroyed material is the one shared by every UITexture that received it; a later
	/// request creates a new entry and downloads again.
	/// </summary>
	public void ReleaseMaterial( string textname)
	{
		MaterialData mData = null;
		if (mTextures.TryGetValue(textname, out mData))
		{
            Object.Destroy(mData.Material);
			mTextures.Remove( textname );
		}
	}

	/// <summary>
	/// Only materials that have a mainTexture are destroyed, but every entry is removed from the
	/// cache.
	/// </summary>
	public void ReleaseAll()
	{
		foreach(MaterialData data in mTextures.Values)
		{
			if(data != null && data.Material != null && data.Material.mainTexture != null)
			{
                UnityEngine.Object.Destroy(data.Material);
			}
		}
		
		mTextures.Clear();
	}

    /// <summary>
    /// Holds one queued request until its texture finishes loading.
    /// </summary>
    class UITextureContainer
    {
        public UITexture Texture;
        public bool NeedShowDefaultPic;
        public TextureResizeType ResizeType;
        public FinishLoadTexCallBack LoadedCallback;
    }
}
