/*
 * Starts the game from a coroutine that loads config, builds the UI, initializes the player and
 * shows the "UI_Start" and "UI_Ofen" screens, waiting 0.1 seconds between steps. Static helpers
 * pause and resume the game by setting Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameControl : MonoBehaviour
{

   


    private void Start()
    {
        StartCoroutine(StartGame());
    }


    IEnumerator StartGame() {

        // WaitForSeconds uses scaled time and would never finish if timeScale were 0.
        PlayGame();

        ConfigLoad.InitConfig();


        UI_Manager._Ins.LoadALLUI();

        yield return new WaitForSeconds(0.1f);
       
        PlayGame();

        yield return new WaitForSeconds(0.1f);
       
        Player._Ins.InitGame();

        yield return new WaitForSeconds(0.1f);

        UI_Manager._Ins.ShowUI("UI_Start",null);

        yield return new WaitForSeconds(0.1f);

        UI_Manager._Ins.ShowUI("UI_Ofen", null);


        yield break;
    }

    public static void PaushGame() {
        // Zero timeScale also stalls WaitForSeconds coroutines.
        Time.timeScale = 0;
    }

    public static void PlayGame()
    {
        Time.timeScale = 1;
    }

}
