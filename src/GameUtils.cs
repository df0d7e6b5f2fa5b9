using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

//游戏工具类
public class GameUtils : MonoBehaviour {
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="clip"></param>
    public static void PlaySound(AudioSource audio,AudioClip clip)
    {
        // Without both an audio source and a clip nothing happens, so a muted source is not
        // stopped either.
        if (audio != null && clip != null)
        {
            // The clip is assigned even when muted, so turning sound back on can replay it without
            // another call.
            audio.clip = clip;
            if (GameData.SOUNDS_ON)
            {
                audio.Play();
            }
            else
            {
                //如果没有声音，但是audio没有stop下来，这样在开关声音的时候，可以直接调用这个方法
                if (audio.isPlaying)
                {
                    audio.Stop();
                }
            }
        }
    }//end PlaySound

    /// <summary>
    /// 播放资源音效
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="soundName"></param>
    public static void PlayResSound(AudioSource audio,string soundName)
    {
        // Returns early when muted, so unlike PlaySound this never stops a source that is already
        // playing.
        if (!GameData.SOUNDS_ON)
        {
            return;
        }
        if (audio == null)
        {
            return;
        }
        // The clip is loaded from Resources by name under "Prefabs/audio/"; an unknown name leaves
        // the source untouched.
        AudioClip clip = Resources.Load("Prefabs/audio/" + soundName, typeof(AudioClip)) as AudioClip;
        if (clip != null)
        {
            audio.clip = clip;
            if (GameData.SOUNDS_ON)
            {
                audio.Play();
            }
            else
            {
                //如果没有声音，但是audio没有stop下来，这样在开关声音的时候，可以直接调用这个方法
                audio.Stop();
            }
        }

    }

    /// <summary>
    /// 获取角度值
    /// </summary>
    /// <param name="tarPos"></param>
    /// <param name="orgPos"></param>
    /// <returns></returns>
    public static float Cal2DDir(Vector3 tarPos,Vector3 orgPos)
    {
        // Mathf.Rad2Deg converts radians to degrees. With the target up and to the right, at (1,1)
        // from (0,0), this gives atan(1) = 45, then 45 - 90 = -45; with the target up and to the
        // left, at (-1,1), it gives -45 + 90 = 45. Equal x values make the quotient infinite;
        // identical points make it NaN.
        float angle=Mathf.Rad2Deg* Mathf.Atan((orgPos.y - tarPos.y) / (orgPos.x - tarPos.x));
        if(orgPos.x-tarPos.x<0)
        {
            angle = angle - 90;
        }
        else
        {
            angle = angle + 90;
        }
        return angle;
    }//end Cal2DDir

	/// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static GameObject LoadResource(string path,Vector3 pos)
    {
        // Returns null rather than throwing when no prefab exists at the path, so callers must
        // allow a null object.
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
            return null;

        GameObject go = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        return go;
    }//end LoadResource

    public static GameObject LoadDefaultResource(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
            return null;

        GameObject go = Instantiate(prefab) as GameObject;

        return go;
    }

    /// <summary>
    /// 显示结果信息
    /// </summary>
    public static void DisplayResultsInfo(List<RaycastResult> results)
    {
        foreach (RaycastResult result in results)
        {
            print(result.gameObject.name);
        }
    }//end DisplayResultsInfo
}//end GameUtils
