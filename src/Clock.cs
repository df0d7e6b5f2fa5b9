/*
 * Rotates a clock face's minute and watch hands and shows the score. Awake finds the hands and the
 * score text by fixed child paths. While both the local clockWalk flag and GameData.GAMESTART are
 * true, Update turns each hand about z by its angle speed times the frame time, so the rate does
 * not depend on frame rate. OnEnable resets both hands, and SetRotate pauses the hands without
 * disabling the object.
 */
using UnityEngine;
using UnityEngine.UI;

//时钟转轮

public class Clock : MonoBehaviour {

    Transform minHand;
    Transform watchHand;
    Text scoreText;
    void Awake()
    {
        minHand = transform.FindChild("Clock/MinHand");
        watchHand = transform.FindChild("Clock/HandWatch");
        scoreText = transform.FindChild("Score/Text").GetComponent<Text>();
    }

    bool clockWalk = true;

    void Update()
    {
        //如果游戏尚未开始，则不旋转指挥转轮
        if (!clockWalk || !GameData.GAMESTART)
            return;
        // The speed is in degrees per second, so a speed of 6 with a 0.5 s frame turns the hand 3
        // degrees.
        RotateMinHand(GameData.MINHANDSPEEDANGLE * Time.deltaTime);
        RotateWatchHand(GameData.WATCHHANDSPEEDANGLE * Time.deltaTime);
    }

    void OnEnable()
    {
        InitAngle();
    }
    public void SetRotate(bool flag)
    {
        clockWalk = flag;
    }
    /// <summary>
    /// 更新分数显示
    /// </summary>
    public void UpdateScore()
    {
        if (scoreText == null)
            return;
        scoreText.text = GameData.SCORE.ToString();
    }

    /// <summary>
    /// 分针转动
    /// </summary>
    /// <param name="angle"></param>
    public void RotateMinHand(float angle)
    {
        if (minHand == null)
            return;
        minHand.Rotate(new Vector3(0, 0, angle));
    }//end RotateMinHand

    /// <summary>
    /// 时针转动
    /// </summary>
    /// <param name="angle"></param>
    public void RotateWatchHand(float angle)
    {
        if (watchHand == null)
            return;
        watchHand.Rotate(new Vector3(0, 0, angle));
    }//end RotateWatchHand

    /// <summary>
    /// 时针和分针复位
    /// </summary>
    void InitAngle()
    {
        // Unlike the Rotate methods this has no null check, so both hands must be found in Awake
        // before OnEnable runs.
        minHand.localRotation = Quaternion.identity;
        watchHand.localRotation = Quaternion.identity;
    }

}
