using UnityEngine;

/// <summary>
/// This script control the fashion item left cell.
/// </summary>
public class FashionLeftCell : MonoBehaviour {
    
    /// <summary>
    /// the fashion icon container.
    /// </summary>
    public ItemCellImageData m_ImageData;    
    
    /// <summary>
    /// The tip on the on cell.
    /// </summary>
    public GameObject m_EquipOnHint;
    
    /// <summary>
    /// The tip on the owned cell.
    /// </summary>
    public GameObject m_GotHint;
    
    /// <summary>
    /// The tip on the not owned cell.
    /// </summary>
    public GameObject m_NotGetHint;
    
    /// <summary>
    /// Display fashion name
    /// </summary>
    public UILabel m_FashionName;
    
    /// <summary>
    /// The selected highlight back.
    /// </summary>
    public UISprite m_SelectBack;
    
    /// <summary>
    /// The target which need it to receive message.
    /// </summary>
    public GameObject m_Target;
    
    /// <summary>
    /// Must be set through SetFashionData before RefreshUI runs, since RefreshUI reads it without a
    /// null check.
    /// </summary>
    public FashionData mFashionData;
    
    
    /// <summary>
    /// Is this cell has been selected? 
    /// </summary>
    bool mState = false;
    
    
    /// <summary>
    /// Specifies the data and the object which need to receive this event,
    /// such as : when user select this cell, the target will receive this event.
    /// </summary>
    /// <param name="fashionData">the fashion data to display.</param>
    /// <param name="target">the target object with you wish to receive events.</param>
    public void SetFashionData(FashionData fashionData, GameObject target) {
        this.mFashionData = fashionData;
        this.m_Target = target;
        RefreshUI();
    }
    
    
    /// <summary>
    /// when user click me, my state will be changed.
    /// </summary>
    void OnClick(){
        // Clicking an already selected cell does nothing, so the listener is not told twice for
        // the same pick.
        if(mState == false){
            Set(true);
        }
    }
    
    
    /// <summary>
    /// This function will be called in the following:
    /// 1. the user select the other cell.
    /// 2. the user select me. 
    /// </summary>
    /// <param name="state"></param>
    void Set(bool state) {
        this.mState = state;
        if(mState)
            GameObjectOperator.SetGameObjectActive(m_SelectBack);
        else
            GameObjectOperator.SetGameObjectUnActive(m_SelectBack);
        
        // Only a selection is sent; clearing a cell sends nothing, and a missing receiver is not
        // an error.
        if(m_Target != null && mState)
            m_Target.SendMessage("OnSelectFashion", mFashionData,
                SendMessageOptions.DontRequireReceiver);
        if(state){
            // Siblings are found through the parent, inactive ones included, so every cell under
            // the same parent is cleared, not only the visible ones.
            FashionLeftCell[] fashionCell = this.transform.parent.GetComponentsInChildren<FashionLeftCell>(true);
            for(int i = 0; i < fashionCell.Length; ++i){
                if(fashionCell[i] != this){
                    // Passing false here never reaches this loop again, so clearing the siblings
                    // cannot recurse.
                    fashionCell[i].Set(false);
                }
            }       
        }
    }
    
    public void RefreshUI(){
        SetTopLeftHint();
        m_ImageData.SetImageData(mFashionData.FashionIcon);
        this.m_FashionName.text = mFashionData.FashionName;
    }
    
    // set any tip on the cell,
    void SetTopLeftHint(){
        // set all tips to false
        GameObjectOperator.SetGameObjectUnActive(m_EquipOnHint);
        // Every badge is hidden first so a reused cell never shows two badges at once.
        GameObjectOperator.SetGameObjectUnActive(m_GotHint);
        GameObjectOperator.SetGameObjectUnActive(m_NotGetHint);
        
        int fashionId = mFashionData.Id;
        // the user has already put on this fashion.
        if(fashionId == Client.ClientRole.fashion_id){
            GameObjectOperator.SetGameObjectActive(m_EquipOnHint);
        }else if(IsHaveThisFashion(fashionId)){
            // the user has owned this fashion but has not put on it.
            GameObjectOperator.SetGameObjectActive(m_GotHint);
        }else{
            // the user did not own this fashion.
            GameObjectOperator.SetGameObjectActive(m_NotGetHint);
        }
    }
    
    /// <summary>
    /// According to the role's data, detect whether I have this fashion ?
    /// </summary>
    /// <param name="fashionId"></param>
    /// <returns></returns>
    bool IsHaveThisFashion(int fashionId){
        // Linear scan by id; an empty list means nothing is owned.
        for(int i = 0; i < Client.ClientRole.fashionInfo_list.Count; i++){
            if(Client.ClientRole.fashionInfo_list[i].id == fashionId)
                return true;   
        }
        return false;
    }   
}
