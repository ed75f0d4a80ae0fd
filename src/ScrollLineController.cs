/*
 * Moves a scrollbar cursor to mirror how far a cell list has been dragged inside a bordered view.
 * OnEnable, or a RefreshScrollHeight event, works out how far the content overflows the border and
 * parks the cursor at one end of its line. Update starts tracking when the left button goes down
 * inside the border's on-screen rectangle. It then maps the list's vertical offset since that
 * press onto the cursor's travel. This class only reads the list's position and never moves it.
 */
using UnityEngine;

public class ScrollLineController : MonoBehaviour {
	
	public enum ScrollLineUIType {
		MercenaryUI = 1,
		GemStoneRoleUI = 2,
		GemComposeUI = 3,
	}
	
	/// <summary>
	/// Compared against ScrollLineUIType values to choose where the cell count comes from; any
	/// other value leaves the count at 0.
	/// </summary>
	public int type;
    public Transform m_Cursor;     //用来控制滚动条上下的Transform
    public float m_CursorLineHeight;  //滚动条长度
    public GameObject m_CellList;     // 要控制的对象
    
    public Camera ui_camera;
    public Transform ui_root;
    public GameObject m_Border;    //要显示的区域,外边框

    public float m_CellHeight;    //每一个Cell的高度
    private float cellAllHeight;     //全部的cell长度
   
    private bool useAble;        //为true的话可以通过滚动条滚动
    private bool isMouseDown;    //鼠标的按键
    private Vector3 oldPosition;  //开始按下的位置
    private Vector3 oldCursorPosition;  //开始按下的位置
    /// <summary>
    /// Negative when every cell fits inside the border, which turns dragging off.
    /// </summary>
    private float tempLength;  //全部长度减去显示区域的长度
	
    void Awake()
    {
       if (ui_camera == null)
           ui_camera = GameObject.Find("Camera").GetComponent<Camera>();
        if (ui_root == null)
            ui_root = GameObject.Find("UI Root (2D)").GetComponent<Transform>();
		Client.Instance.RefreshScrollHeight += HandleRefreshScrollHeight;
    }
	
	void OnDestroy()
	{
		Client.Instance.RefreshScrollHeight -= HandleRefreshScrollHeight;		
	}
	
    void OnEnable()
    {
        useAble = true;
        isMouseDown = false;
		int cellCount = 0;
		if(type == (int)ScrollLineUIType.MercenaryUI) {
			cellCount = Client.MercenaryMgr.MercenaryList.Count;
		}else if(type == (int)ScrollLineUIType.GemStoneRoleUI) {
			cellCount = GemEquipListController.listCount;
		}else if(type == (int)ScrollLineUIType.GemComposeUI) {
			cellCount = 0;
		}
        // Example: 10 cells of height 40 give 400; with a border y-scale of 300, tempLength is
        // 100.
        cellAllHeight = cellCount * m_CellHeight;
        tempLength = cellAllHeight - m_Border.transform.localScale.y;
		float tempY = 0f;
        if (tempLength < 0)
        {
            useAble = false;
            tempY = -(m_CursorLineHeight - m_Cursor.localScale.y) / 2;
        }
        else
        {
            tempY = (m_CursorLineHeight - m_Cursor.localScale.y) / 2;
        }
        Vector3 tempPosition = new Vector3(m_Cursor.localPosition.x, tempY, m_Cursor.localPosition.z);
        m_Cursor.localPosition = tempPosition;
        // Later drag offsets are subtracted from this base, so it must be reset together with the
        // cursor.
        oldCursorPosition = tempPosition;
    }

    void Update()
    {
        if (useAble)
        {
            if (Input.GetMouseButtonDown(0))     //刚按下的时候记录下oldPosition的坐标
            {
                Vector3 mousePos = Input.mousePosition;
                // Only a press inside the border starts tracking; the !isMouseDown test keeps the
                // base from being reset mid-drag.
                if (In(mousePos.x, mousePos.y) && !isMouseDown)
                {
                    oldPosition = m_CellList.transform.localPosition;
                    isMouseDown = true;
                }
            }
        }
        // Tracking runs independently of useAble, so a drag already under way continues even after
        // a refresh disables scrolling.
        if (isMouseDown)
        {
            float x = m_CellList.transform.localPosition.y - oldPosition.y;
            // Scales the list's offset from overflow units to cursor-travel units. Example: travel
            // 160, overflow 100 and a list moved up 50 give tempY 80. The cursor then goes from 80
            // to 0, opposite to the list.
            float tempY = x * (m_CursorLineHeight - m_Cursor.transform.localScale.y) / tempLength;
            //cursor与cell滚动方向相反
            Vector3 newCursorPosition = new Vector3(m_Cursor.localPosition.x, oldCursorPosition.y - tempY, m_Cursor.localPosition.z);
            // Clamps the cursor to ±half its free travel so it stays on the line.
            if (newCursorPosition.y < -(m_CursorLineHeight - m_Cursor.localScale.y) / 2)
            {
                newCursorPosition.y = -(m_CursorLineHeight - m_Cursor.localScale.y) / 2;
            }
            else if (newCursorPosition.y > (m_CursorLineHeight - m_Cursor.localScale.y) / 2)
            {
                newCursorPosition.y = (m_CursorLineHeight - m_Cursor.localScale.y) / 2;
            }
            m_Cursor.localPosition = newCursorPosition;
            // On release, the clamped cursor position becomes the base for the next drag.
            if (Input.GetMouseButtonUp(0))   //鼠标松开
            {
                isMouseDown = false;
                oldCursorPosition = m_Cursor.localPosition;
            }
        }
	}

    /// <summary>
    /// The rectangle is centred on the border's projected screen position. Its lower and left edges
    /// are inclusive, its upper and right edges exclusive.
    /// </summary>
    private bool In(float x,float y)
    {
        Vector3 localScale = scaleLocalScale(m_Border.transform.localScale);
        Vector3 BordeLocalSaclePosition = ui_camera.WorldToScreenPoint(m_Border.transform.position);
        return x >= BordeLocalSaclePosition.x - localScale.x / 2 &&
		       x < BordeLocalSaclePosition.x +   localScale.x / 2 && 
               y >= BordeLocalSaclePosition.y -  localScale.y / 2 && 
		       y <BordeLocalSaclePosition.y +    localScale.y / 2;
    }

    /// <summary>
    /// Multiplies the scale by the UI root's x scale on every axis and projects it as if it were a
    /// point. It then subtracts the screen centre, so the result is a pixel extent only when the
    /// camera maps the world origin to the screen centre.
    /// </summary>
    private Vector3 scaleLocalScale(Vector3 scale)
    {
        scale = ui_camera.WorldToScreenPoint(scale * ui_root.localScale.x);
        scale.x = scale.x - Screen.width / 2f;
        scale.y = scale.y - Screen.height / 2f;
        return scale;
    }
	
	/// <summary>
	/// Repeats the OnEnable layout with a height supplied by the event, and explicitly re-enables
	/// dragging when content overflows. It leaves an ongoing drag's isMouseDown untouched.
	/// </summary>
	private void HandleRefreshScrollHeight(float height)
	{
	     cellAllHeight = height;
         tempLength = cellAllHeight - m_Border.transform.localScale.y;
         float tempY = 0f;
         if (tempLength < 0)
         {
             useAble = false;
             tempY = -(m_CursorLineHeight - m_Cursor.localScale.y) / 2;
         }
         else
         {
             useAble = true;
             tempY = (m_CursorLineHeight - m_Cursor.localScale.y) / 2;
         }
         Vector3 tempPosition = new Vector3(m_Cursor.localPosition.x, tempY, m_Cursor.localPosition.z);
         m_Cursor.localPosition = tempPosition;
         oldCursorPosition = tempPosition;
	}
}
