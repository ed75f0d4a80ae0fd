/*
 * Builds a head-up title badge from a title table row or a TitleShowData. It writes the name text
 * with its gradient and outline colors, fills the background sprites, and shows an optional
 * animated particle, then hands out draw depths. A title the player does not own is drawn gray
 * instead of in its configured colors. SetDepth reads mParticleSprite, which SetTitle fetches from
 * Particle, so depths are assigned only at the end of a SetTitle call with non-null data.
 */
using UnityEngine;

public class HeadUpTitle : MonoBehaviour
{
    public UIColorLabel TitleName;//title名称
    public UISprite[] TitleBackground;//title背景图片
    public UISpriteAnimation Particle;  // 粒子
    /// <summary>
    /// Ends as the highest background index whose picture name is non-empty; if every name is empty
    /// it keeps its previous value.
    /// </summary>
    public int MaxBackNum;// title 背景图片编号
    public int TitleDisDownHeight;   //title离main高度
    public int TitleDisUpHeight;  //title 离main高度
    public bool IsTitleNameOffset = true; // title 名称是否偏移
    public bool IsTitleParticleShow = true; // 粒子是否显示

    private UISprite mParticleSprite;

    /// <summary>
    /// 根据ID设置Title
    /// </summary>
    /// <param name="titleId"></param>
    public void SetTitle(int titleId, bool isGet = true)
    {
        // A missing row makes the call do nothing, so the previous title stays on screen.
        WDBSheetLine pi = CDataMgr.TitleClient.GetData(titleId);
        if (pi == null)
        {
            return;
        }
        TitleShowData showdata = new TitleShowData(pi);
        SetTitle(showdata, isGet);
    }

    /// <summary>
    /// 设置title
    /// </summary>
    /// <param name="title">title</param>
    /// <param name="isGet">是否获得此title，没获得的话 图片为灰白色</param>
    public void SetTitle(TitleShowData showdata, bool isGet = true)
    {
        // Unity's overloaded null comparison makes this true once the component's object has been
        // destroyed.
        if (gameObject == null)
        {
            return;
        }
		if (showdata != null)
		{
			string titleName = showdata.GetTitleName();
			int offsetY = showdata.GetOffset();

			UnityEngine.Color[] titleNameColor = showdata.GetTitleName_Color();
			UnityEngine.Color titleNameOutline = showdata.GetTitleName_Outline();
			string[] pictrue = showdata.GetPicture();
			Vector3[] picSize = showdata.GetPicture_Size();
			UnityEngine.Color[] picColor = showdata.GetPicture_Color();
            string prticleName = showdata.GetParticleName();//称号粒子配置
			int particleOffset = showdata.GetParticleOffeset();//粒子偏移距离

			int pictrueOffset = showdata.GetPictureOffset();//称号贴图 偏移
			UnityEngine.Color particleColor = showdata.GetParticleColor();

            // Both heights are overwritten from the show data on every call, so inspector values
            // do not survive SetTitle.
            TitleDisDownHeight = showdata.GetHalfHeight();//title离main高度
            TitleDisUpHeight = showdata.GetHalfUpHeight();//title 离main高度
            TitleName.text = titleName;
            if (IsTitleNameOffset)
            {
                TitleName.transform.localPosition = new Vector3(0, offsetY, 0);
            }


            //titlename上色
            for (int i = 0; i < titleNameColor.Length; i++)
            {
                // Only the first three colors are used, as top, middle and bottom; a shorter array
                // leaves the remaining gradient colors unchanged.
                switch (i)
                {
                    case 0: TitleName.TopColor = titleNameColor[i]; break;
                    case 1: TitleName.MiddleColor = titleNameColor[i]; break;
                    case 2: TitleName.BottomColor = titleNameColor[i]; break;
                }
            }

            //titlename描边颜色 UILabel.effectStyle为Outline
            TitleName.effectColor = titleNameOutline;

            //circle背景切图 颜色 偏移量 
            for (int i = 0; i < TitleBackground.Length; i++)
            {
                // Only the first background gets the picture offset; the other backgrounds keep
                // their own positions.
                if (i == 0)
                    TitleBackground[i].transform.localPosition = new Vector3(0, pictrueOffset, 0);

                // The picture, size and color arrays are indexed by background slot, so each needs
                // at least TitleBackground.Length entries. An empty name hides the slot, but its
                // color is still set below.
                if (pictrue[i].Equals(string.Empty))
                {
                    TitleBackground[i].gameObject.SetActive(false);
                }
                else
                {
                    TitleBackground[i].gameObject.SetActive(true);
                    TitleBackground[i].spriteName = pictrue[i];

                    TitleBackground[i].transform.localScale = picSize[i];
                }
                if (isGet)
                    TitleBackground[i].color = picColor[i];
                else
                    TitleBackground[i].color = Color.gray;

                if (!pictrue[i].Equals(string.Empty))
                {
                    MaxBackNum = i;
                }
            }

            // The particle is shown only when the flag is on and a particle name is configured; in
            // every other case it is disabled and hidden.
            if (IsTitleParticleShow)
            {
                if (prticleName != null && prticleName != string.Empty)
                {
                    Particle.gameObject.SetActive(true);
                    Particle.enabled = true;
                    Particle.namePrefix = prticleName;
                    Particle.transform.localPosition = new Vector3(0, particleOffset, 0);
                }
                else
                {
                    Particle.enabled = false;
                    Particle.gameObject.SetActive(false);
                }
            }
            else
            {
                Particle.enabled = false;
                Particle.gameObject.SetActive(false);
            }
            // Fetched on every call; SetDepth relies on it being set.
            mParticleSprite = Particle.GetComponent<UISprite>();

            if (!isGet)
            {
                TitleName.color = Color.gray;
                mParticleSprite.color = Color.gray;
            }
            else
            {
                TitleName.color = Color.white;
                mParticleSprite.color = particleColor;
            }

            SetDepth();
        }
    }

    /// <summary>
    /// Asks DepthOperator for one depth per widget in a fixed order: particle, then name, then
    /// backgrounds from the last index to the first.
    /// </summary>
    void SetDepth()
    {
        mParticleSprite.depth = DepthOperator.GetRightDepth();
        TitleName.depth = DepthOperator.GetRightDepth();
        for (int i = TitleBackground.Length - 1; i >= 0; i--)
        {
            TitleBackground[i].depth = DepthOperator.GetRightDepth();
        }
    }
}
