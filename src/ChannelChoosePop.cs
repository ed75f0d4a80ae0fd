/*
 * Drop-down channel picker that grows its background and a backing copy vertically to reveal
 * choice buttons one at a time, and shrinks them to hide the buttons again. OnClick switches
 * between PuckerOn and PuckerOff, which start a 0.2 s linear scale tween and set the first height
 * threshold. Update then reads the live background height each frame and shows or hides one button
 * each time that height crosses the next multiple of init_scale. The state shared between the
 * toggles and Update is opened_count, step_target, pucker and action. Reset runs on every enable,
 * collapses the picker and shows the default channel's label.
 */
using UnityEngine;

public class ChannelChoosePop : MonoBehaviour
{
    public GameObject[] chooseButton;
    public Transform scale_backgroud;
    public Transform scale_backgroud_back;
    public float init_scale;
    public UILabel currentChannelText;
    /// <summary>
    /// Checked only against the upper bound in Reset, where this button's label becomes the
    /// starting current-channel text.
    /// </summary>
    public int defaultChooseIndex;

    bool pucker;
    bool action;
    int opened_count;
    /// <summary>
    /// The localScale.y height that the next reveal or hide waits for, always init_scale times a
    /// button count.
    /// </summary>
    float step_target;

    void OnEnable()
    {
        Reset();
    }

    void ClosePop()
    {
        if (pucker)
        {
            PuckerOff();
        }
    }

    void OnClick()
    {
        if (pucker)
        {
            PuckerOff();
        }
        else
        {
            PuckerOn();
        }
    }


    public void DisbleButtons()
    {
        for (int i = 0; i < chooseButton.Length; ++i)
        {
            chooseButton[i].SetActive(false);
        }
    }


    /// <summary>
    /// Both backgrounds get the same target height, id * init_scale, so they stay level; x and z
    /// keep their current values.
    /// </summary>
    void ScaleMove(int id)
    {
        Vector3 localScale = scale_backgroud.localScale;
        localScale.y = GetStepTarget(id);
        TweenScale scale = TweenScale.Begin(scale_backgroud.gameObject, 0.2f, localScale);
        scale.method = UITweener.Method.Linear;
        TweenScale back = TweenScale.Begin(scale_backgroud_back.gameObject, 0.2f, localScale);
        back.method = UITweener.Method.Linear;
    }

    public void PuckerOn()
    {
        if (opened_count < chooseButton.Length)
        {
            pucker = true;
            action = true;
            ScaleMove(chooseButton.Length);

            // The first threshold is one step above the buttons already open: with init_scale 2
            // and none open, the first button appears once the height reaches 2.
            SetStepTarget(opened_count + 1);
        }
    }

    public void PuckerOff()
    {
        if (opened_count > 0)
        {
            pucker = false;
            action = true;
            // The top open button is hidden at once, before the shrink tween starts; Update hides
            // the rest as the height drops below each lower step.
            opened_count--;
            chooseButton[opened_count].SetActive(false);
            SetStepTarget(opened_count);
            ScaleMove(0);
        }
    }

    public void Reset()
    {
        DisbleButtons();
        Vector3 localScale = scale_backgroud.localScale;
        localScale.y = GetStepTarget(0) ;
        scale_backgroud.localScale = localScale;
        scale_backgroud_back.localScale = localScale;
        pucker = false;
        action = false;
        opened_count = 0;
        step_target = 0;
        if (defaultChooseIndex < chooseButton.Length)
        {
            // Reads the first UILabel under the button, inactive ones included, because
            // DisbleButtons has just hidden every button.
            string defaultText = chooseButton[defaultChooseIndex].GetComponentsInChildren<UILabel>(true)[0].text;
            SetCurrentText(defaultText);
        }
    }

    float GetStepTarget(int id)
    {
        return init_scale * id;
    }

    void SetStepTarget(int id)
    {
        step_target = GetStepTarget(id);
    }

    void Update()
    {
        if (action)
        {
            Vector3 localScale = scale_backgroud.localScale;
            if (pucker)
            {
                if (localScale.y >= step_target)
                {
                    if (opened_count < chooseButton.Length)
                    {
                        opened_count++;
                        SetStepTarget(opened_count + 1);
                    }
                    else
                    {
                        action = false;
                    }
                    // Shows the newest button: with init_scale 2 and three buttons, heights 2, 4
                    // and 6 reveal buttons 0, 1 and 2.
                    chooseButton[opened_count - 1].SetActive(true);
                }
            }
            else
            {
                if (localScale.y <= step_target)
                {
                    if (opened_count > 0)
                    {
                        opened_count--;
                        chooseButton[opened_count].SetActive(false);
                        SetStepTarget(opened_count);
                    }
                    else
                    {
                        action = false;
                    }
                }
            }
        }


    }

    public void SetCurrentText(string text)
    {
        UIFont font = currentChannelText.font;
        float width = 5;
        string s = font.WrapText(text, width, false, true, currentChannelText.FontSize);
        currentChannelText.text = s;
    }
}
