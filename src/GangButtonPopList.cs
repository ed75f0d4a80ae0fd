/*
 * Animates a drop-down list: a background is tween-scaled on its y axis, and Update shows or hides
 * the choice buttons one at a time as that scale crosses each multiple of init_scale. PuckerOn and
 * PuckerOff start the tween and set the first threshold, then Update advances opened_count and the
 * threshold step by step. Reset snaps everything closed without animation.
 */
using UnityEngine;

public class GangButtonPopList : MonoBehaviour {

    public GameObject[] chooseButton;
    public Transform scale_backgroud;
    public float init_scale;
    public UILabel selectedLabelText;

    /// <summary>
    /// Direction of the current animation: true while opening, false while closing; OnClick toggles
    /// on it.
    /// </summary>
    bool pucker;
    bool action;
    /// <summary>
    /// Count of buttons currently shown, always taken from the front of chooseButton; step_target
    /// is the y scale at which the next button appears or disappears.
    /// </summary>
    int opened_count;
    float step_target;

    void OnClick() {
        if (pucker) {
            PuckerOff();
        }
        else {
            PuckerOn();
        }
    }

    public void DisbleButtons() {
        for (int i = 0; i < chooseButton.Length; i++) {
            chooseButton[i].SetActive(false);
        }
    }

    void ScaleMove(int id) {
        Vector3 targetScale = scale_backgroud.localScale;
        targetScale.y = GetStepTarget(id);

        TweenScale ts = TweenScale.Begin(scale_backgroud.gameObject, 0.2f, targetScale);
        ts.method = UITweener.Method.Linear;
    }

    public void PuckerOn() {
        if (opened_count < chooseButton.Length) {
            pucker = true;
            action = true;
            // The tween aims at the fully open height while step_target marks the first reveal;
            // with init_scale 0.5 and three buttons the tween heads to 1.5 and buttons appear at
            // 0.5, 1.0 and 1.5.
            ScaleMove(chooseButton.Length);
            SetStepTarget(opened_count + 1);
        }
    }

    public void PuckerOff() {
        if (opened_count > 0) {
            pucker = false;
            action = true;
            opened_count--;
            // The last shown button hides at once; the rest hide in Update as the shrinking scale
            // drops past each lower step.
            chooseButton[opened_count].SetActive(false);
            SetStepTarget(opened_count);
            ScaleMove(0);
        }
    }

    public void Reset() {
        DisbleButtons();
        Vector3 targetScale = scale_backgroud.localScale;
        targetScale.y = GetStepTarget(0);
        scale_backgroud.localScale = targetScale;
        pucker = false;
        action = false;
        opened_count = 0;
        step_target = 0;
    }

    float GetStepTarget(int id) {
        return init_scale * id;
    }

    void SetStepTarget(int id) {
        step_target = GetStepTarget(id);
    }

    void Update() {
        if (action) {
            Vector3 targetScale = scale_backgroud.localScale;
            if (pucker) {
                if (targetScale.y >= step_target) {
                    if (opened_count < chooseButton.Length) {
                        opened_count++;
                        SetStepTarget(opened_count + 1);
                    }
                    else {
                        action = false;
                    }
                    // Runs after the increment, so opened_count - 1 indexes the button whose step
                    // was just reached.
                    chooseButton[opened_count - 1].SetActive(true);
                }
            }
            else {
                if (targetScale.y <= step_target) {
                    if (opened_count > 0) {
                        opened_count--;
                        chooseButton[opened_count].SetActive(false);
                        SetStepTarget(opened_count);
                    }
                    else {
                        action = false;
                    }
                }
            }
        }
    }

    public void SetCurrentText(string text) {
        selectedLabelText.text = text;
    }


}
