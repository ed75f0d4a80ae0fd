/*
 * Shows a skill-improvement prompt with a fixed icon texture that fades in. It removes itself
 * after the fade ends or after opening the skill-up UI.
 */
using UnityEngine;
using ProtoBuf;

/// <summary>
/// 技能提示
/// </summary>
public class SkillImproveShowController : MonoBehaviour{
  
  
  public UITexture backTexture;//底图
  

  private static readonly string iconName="Icon_Item_10019";

  void OnEnable(){
    
    backTexture.material=Singleton<TextureMgr>.Instance.GetMaterial(iconName,backTexture,null);
    UIFade fade=GameObjectOperator.GetOrAddComponent<UIFade>(gameObject);
    fade.ShowUI();

  }


  ///点击前往
  void OnLearnSkillBtn(){
    Client.DoOpenUI(null,"SkillupUI");
    // Destroying the whole object closes the prompt after handing off to the skill-up UI.
    Destroy(gameObject);
  }

  ///淡出结束
  void TweenColorEnd(){
    Destroy(gameObject);
  }
 
}
