/*
 * Moves this object each frame to the mouse's screen position, shifted 5 right and 5 down.
 */
using UnityEngine;
//鼠标行为
public class Mouse : MonoBehaviour {

    Transform mTrans;
    int width = 58;
    int height= 74;
    void Awake()
    {
        mTrans = transform;
    }
    void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        mTrans.position = new Vector3(mousePos.x+5, mousePos.y-5, mousePos.z);
    }
}//end Mouse
