/*
 * Splash screen that waits 1.75 seconds after Start, then sets up the game, starts the background
 * music, shows the mouse object and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILogo : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        Init();

        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1.75f);
        GameManager.GetInstance().InitGame();
        GameManager.GetInstance().PlayBgSound();
        UIManager.GetInstance().ShowMouse(true);

        gameObject.SetActive(false);

    }

    private void Init()
    {
    }

}
