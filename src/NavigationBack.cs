/*
 * Maps the Escape key to a back step: in the Menu scene it routes by Menu.currentPage, and in
 * ResultScene it returns to Menu.
 */
using UnityEngine;

public class NavigationBack : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        Navigate();
    }


    void Navigate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "Menu")
            {

                // These are separate ifs, but none of the called methods changes currentPage at
                // once, so one press acts on a single page.
                if (Menu.currentPage== "gunselection")
                {

                    Menu._instance.ShowMenu();

                }
                if (Menu.currentPage == "levelselection")
                {

                    Menu._instance.ShowGunSelectionFrmLs();

                }
                if (Menu.currentPage == "store" || Menu.currentPage == "settings")
                {
                    Menu._instance.ShowMenuFromStore();
                }
                if (Menu.currentPage == "menu")
                {

                    FindObjectOfType<QuitPageCs>().CheckQuit();
                }
            }

            if (Application.loadedLevelName == "ResultScene")
            {
                // This flag makes Menu.Start open gun selection.
                Menu.fromLevelComplete = true;
                Application.LoadLevel("Menu");
            }
        }
    }
}
