/*
 * Cycles a loading indicator by lighting one item at a time, advancing every 0.7 seconds with
 * wrap-around. Each step also moves the indicator 35 units down when the download progress bar is
 * hidden.
 */
using UnityEngine;

public class LoginLoading : MonoBehaviour
{
	public GameObject[] loadList;
	public Vector3[] posList;
	private int curIndex = 0;
	public UIChoiceButton[] items;
	private float frame = 0.7f;
	
	private float times = 0;
    public GameObject m_DownloadPregressBar;
    private Vector3 m_CurrPos;
    void Start()
    {
        m_CurrPos = gameObject.transform.localPosition;
    }
	void Update ()
	{
		times += Time.deltaTime;
		
		if (times - frame > 0) 
		{
			// Subtracting the step keeps the leftover time, so the steps don't drift. With three
			// items, index 2 advances to 0.
			times -= frame;
			items[curIndex].IsActive=false;
			curIndex ++;
			if(curIndex >= items.Length)
				curIndex = 0;
			
			
			items[curIndex].IsActive = true ;
            SetLoadingPos();
			
		}
	}

    void SetLoadingPos()
    {
        if (!m_DownloadPregressBar.activeSelf)
        {
            // This Vector3 constructor sets z to 0.
            gameObject.transform.localPosition = new Vector3(m_CurrPos.x, m_CurrPos.y - 35);
        }
        else
        {
            gameObject.transform.localPosition = m_CurrPos;
        }
    }
}
