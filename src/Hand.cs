using UnityEngine;
//手
public class Hand : MonoBehaviour {

    public GameObject mouse;
    Transform trans;
	
	void Awake ()
	{
        trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
        //使用反正切来求角度,让手朝向鼠标方向旋转
        //using the angle of  arctan
        Vector3 tarPos = Input.mousePosition;
        UpdateDir(tarPos);
	}//end Update

    void UpdateDir(Vector3 tarPos)
    {
        float angle = GameUtils.Cal2DDir(tarPos, trans.position);
        //基于角度限制范围，得出合理的手的角度
        transform.localEulerAngles = new Vector3(0, 0, Mathf.Clamp(angle, -40, 70));
    }//end UpdateDir

    /// <summary>
    /// 角度范围的判断
    /// </summary>
    /// <param name="angle"></param>
    bool IsAngleIn(float angle)
    { 
        if((angle>=-40&&angle<=70)||(angle>=320&&angle<=360))
        {
            return true;
        }
        return false;
    }
}//end Hand
