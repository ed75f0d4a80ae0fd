/*
 * Opens one of the battle-end windows and fills it through that window's child controller. Every
 * entry point first stops the unique skill effect and afterwards hides the scene's exit button.
 * Win, Lose and the scene-through paths refuse to open when a result window is already showing;
 * the push-tower and field-boss paths have no such guard. Awake loads the summary picture for the
 * player's profession, and OnDestroy releases it.
 */
using net_protocol;
using UnityEngine;

public class SummaryUI : MonoBehaviour
{
    public GameObject WinWindow;
    public GameObject LoseWindow;
    public GameObject SceneThroughWinWindow;
    public GameObject PushTowerWindow;
    public GameObject FieldBossWindow;

    public UITexture RolePicTexture;

    /// <summary>
    /// Shared with SummaryLevelUI, which loads this clip through the client's bundle manager.
    /// </summary>
    public static string ItemDownSoundPath = "Assets/Resources/Music/Summary/item_down.wav";


    public void Win(int time, int combo, int kill, int star)
    {
        // Both windows are checked, so a second Win, or a Win after a Lose, returns without
        // effect.
        if (LoseWindow.activeSelf || WinWindow.activeSelf)
        {
            return;
        }

        SceneControl.mSelf.StopUniqueSkillEffect();

        WinWindow.SetActive(true);
        var ui = GameObjectOperator.GetOnlyCompnentInChildren<SummaryUIWin>(gameObject);
        ui.Open(time, combo, kill, star);

        SceneControl.mSelf.UIExitButton.SetActive(false);
    }

    public void Lose(UIRelive.OperateDHandler handler, bool auto,bool canRelive = true)
    {
        if (WinWindow.activeSelf || LoseWindow.activeSelf)
        {
            return;
        }

        SceneControl.mSelf.StopUniqueSkillEffect();

        LoseWindow.SetActive(true);
        SummaryUILose ui = GameObjectOperator.GetOnlyCompnentInChildren<SummaryUILose>(gameObject);
        ui.Open(handler, auto, canRelive);

        SceneControl.mSelf.UIExitButton.SetActive(false);
    }

    public void SceneThroughTimeOverLose( UIRelive.OperateDHandler handler)
    {
        if (WinWindow.activeSelf || LoseWindow.activeSelf)
        {
            return;
        }

        SceneControl.mSelf.StopUniqueSkillEffect();

        LoseWindow.SetActive(true);
        SummaryUILose ui = GameObjectOperator.GetOnlyCompnentInChildren<SummaryUILose>(gameObject);
        ui.SceneThourghOpen(handler);

        SceneControl.mSelf.UIExitButton.SetActive(false);
    }

    public void WinCastle(int resoult,int death,int group,int pass,int combo)
    {
        // Only a visible lose window blocks this; a win window already showing still gets
        // OpenCastle called.
        if (LoseWindow.activeSelf)
        {
            return;
        }

        SceneControl.mSelf.StopUniqueSkillEffect();

        WinWindow.SetActive(true);
        SummaryUIWin ui = GameObjectOperator.GetOnlyCompnentInChildren<SummaryUIWin>(gameObject);
        ui.OpenCastle(resoult,death,group,pass,combo);

        SceneControl.mSelf.UIExitButton.SetActive(false);

    }

    public void SceneThroughWin(int sceneThroughIndex, int passTime,int maxCombo,int maxKill)
    {
        // Uses the separate scene-through window, so an open WinWindow does not block it.
        if (LoseWindow.activeSelf || SceneThroughWinWindow.activeSelf)
        {
            return;
        }

        SceneControl.mSelf.StopUniqueSkillEffect();

        SceneThroughWinWindow.SetActive(true);
        var ui = GameObjectOperator.GetOnlyCompnentInChildren<SceneThroughSummaryUIWin>(gameObject);
        ui.Open(sceneThroughIndex, passTime,maxCombo,maxKill);
        SceneControl.mSelf.UIExitButton.SetActive(false);
    }


    public void OpenPushTower(int result,int killCount,int deadCount,int score)
    {
        SceneControl.mSelf.StopUniqueSkillEffect();

        PushTowerWindow.SetActive(true);
        PushTowerSummaryUI pushTowerUI = GameObjectOperator.GetOnlyCompnentInChildren<PushTowerSummaryUI>(gameObject);
        pushTowerUI.Open(result,killCount,deadCount,score);

        SceneControl.mSelf.UIExitButton.SetActive(false);
    }

    public void OpenFieldBoss(bool isKiller,string killerName)
    {
        SceneControl.mSelf.StopUniqueSkillEffect();

        FieldBossWindow.SetActive(true);
        FieldBossSummaryUI fieldBossUI = GameObjectOperator.GetOnlyCompnentInChildren<FieldBossSummaryUI>(gameObject);
        fieldBossUI.Open(isKiller,killerName);

        SceneControl.mSelf.UIExitButton.SetActive(false);
    }


    void Awake()
    {
        string imgPath = CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(Client.ClientRole.occupation),
            PlayerTableFiled.SummaryImg);
        RolePicTexture.material = Singleton<TextureMgr>.Instance.GetOtherMaterial(imgPath, RolePicTexture,
            TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
        RolePicTexture.depth = 15;
    }

    void OnDestroy()
    {
        RolePicTexture.ReleaseSyncLoadMaterial();
    }



    public class AwardItem
    {
        public int ItemId;
        public long ItemLongId;
        /// <summary>
        /// Defaults to one when no count is given.
        /// </summary>
        public int Count = 1;
    }
}
