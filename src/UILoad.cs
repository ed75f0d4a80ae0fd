using UnityEngine;

public class UILoad : MonoBehaviour {
    public UISlider Slider;

    /// <summary>
    /// 总共时间
    /// </summary>
    private float mTotalTime;




	// Use this for initialization
	void Start () 
    {
	
	}

    // Update is called once per frame
    void Update()
    {
        if (Slider.sliderValue < 1)
        {
            mTotalTime += Time.deltaTime;
            // The fill is total time multiplied by the frame time, so it depends on frame rate and
            // then restarts from zero once it reaches 1.
            Slider.sliderValue = mTotalTime * Time.deltaTime;
        }
        else
        {
            Slider.sliderValue = 0;
            mTotalTime = 0;
        }
    }
}
