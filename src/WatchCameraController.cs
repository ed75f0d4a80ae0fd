/*
 * Moves a 2D camera with the WASD keys inside a fixed box and scrolls the Middle and Far scene
 * layers behind it at different rates for parallax.
 */
using EasyMotion2D;
using UnityEngine;

public class WatchCameraController : MonoBehaviour
{
    public Transform mMiddleSceneTrans;
    public Transform mFartSceneTrans;
    public int MoveRate = 5;

    // Use this for initialization
    void Awake()
    {
        // Found by name at wake-up, replacing any inspector values.
        GameObject fart = GameObject.Find("Far");
        mFartSceneTrans = fart.transform;

        GameObject middle = GameObject.Find("Middle");
        mMiddleSceneTrans = middle.transform;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    Vector2 dir = Vector2.zero;
        // Opposite keys cancel: holding A and D together leaves x at 0.
        if (Input.GetKey(KeyCode.D))
        {
            dir.x += 1;
        }
        if (Input.GetKey(KeyCode.A))
        {
            dir.x -= 1;
        }
        if (Input.GetKey(KeyCode.S))
        {
            dir.y -= 1;
        }
        if (Input.GetKey(KeyCode.W))
        {
            dir.y += 1;
        }

        Move (dir);
	}

    void Move(Vector2 dir)
    {            
        dir = MoveRate * dir;
        Vector3 pos = transform.localPosition;            
        pos.x += dir.x;
        pos.y += dir.y;

        // Local position is kept within x 600..4000 and y 310..400; with MoveRate 5, each held key
        // moves 5 units per frame.
        if (pos.x < 600)
            pos.x = 600;
        if (pos.x > 4000)
            pos.x = 4000;
        if (pos.y < 310)
            pos.y = 310;
        if (pos.y > 400)
            pos.y = 400;

        transform.localPosition = pos;

        Vector3 middle = mMiddleSceneTrans.position;
        Camera2D camera2d = GetComponent<Camera2D>();        

        // Middle layer follows the camera's left edge at 0.9 and Far follows it fully: camera x
        // 1000 and screenWidth 800 give Far 600 and Middle 540. The 0.0f factor keeps Middle y at
        // 0.
        middle.x = (transform.position.x - camera2d.screenWidth * 0.5f) * 0.9f;
        middle.y = Mathf.Clamp((transform.position.y - camera2d.screenHeight * 0.5f) * 0.0f, 0, 20);

        mMiddleSceneTrans.position = middle;

        Vector3 far = mFartSceneTrans.position;
        far.x = transform.position.x - camera2d.screenWidth * 0.5f;

        mFartSceneTrans.position = far;           
    }
}
