/*
 * Switches the menu scene's UI pages by index in allPages and plays the matching music. Start
 * picks the first page from static flags set before the scene load: level complete, then level
 * failed, then gun selection when showWS is set, otherwise the menu. Start clears whichever flag
 * it used. ShowPage hides every page before enabling one, so only the requested page is left
 * active.
 */
using UnityEngine;

public class MenuCs : MonoBehaviour
{
    public GameObject[] allPages;
    public static MenuCs _instance;

    public static bool fromLevelComplete;
    public static bool fromLevelFailed;

    public static string lastLoadedPage;

    public AudioSource buttonSnd;

    public static bool showWS;
    
    public AudioSource[] allSounds;

    void Awake()
    {
        _instance = this;
        print("from lc "+fromLevelComplete);
        print("from lf "+fromLevelFailed);
    }


    public void OnExitPage()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        { 
        }
    }

    void Update()
    {
        OnExitPage();
    }
    public void PlaySound(string currentSound)
    {
        // Music changes only when musicKey is 0. Then every source is muted and one is raised to
        // full volume, with level selection and gun selection sharing allSounds[1]. Any other
        // value leaves all volumes as they were.
        if (PlayerPrefs.GetInt("musicKey") == 0)
        {
            for (int i = 0; i < allSounds.Length; i++)
            allSounds[i].volume = 0;

            if (currentSound == "menu")
                allSounds[0].volume = 1;
            if (currentSound == "levelselection" || currentSound == "gunselection")
                allSounds[1].volume = 1;
            if (currentSound == "levelcomplete")
                allSounds[2].volume = 1;
            if (currentSound == "levelfailed")
                allSounds[3].volume = 1;
        }
    }

    void Start()
    {




        if (fromLevelComplete)
        {
            fromLevelComplete = false;
            //level pass
            ShowPage("levelcomplete");

            print("+++ lc");
        }
        else if (fromLevelFailed)
        {
            fromLevelFailed = false;
            //level fail
             ShowPage("levelfailed");
            print("+++ lf");
        }
        else if (!showWS)
        {
            ShowPage("menu");
            print("+++ menu");
        }
        else {
            showWS = false;
            ShowPage("gunselection");
        }

        // AdManager.instance may be absent, so it is checked before the menu page is reported with
        // the current unlocked level count.
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.Menu, PlayerPrefs.GetInt("unlockedLevels"), 0);
        }

    }

    void HideAllPages()
    {

        for (int i = 0; i < allPages.Length; i++)
        {
            allPages[i].SetActive(false);
        }
    }
    public void ShowPage(string currentPage)
    {
        HideAllPages();

        // These checks fix the allPages order: 0 menu, 1 settings, 2 store, 3 gunselection, 4
        // levelselection, 5 levelcomplete, 6 levelfailed. Settings and store leave the music
        // unchanged.
        if (currentPage == "menu")
        {
            allPages[0].SetActive(true);
            PlaySound("menu");
        }
        if (currentPage == "settings")
        {
            allPages[1].SetActive(true);
        }
        if (currentPage == "store")
        {
            allPages[2].SetActive(true);
        }
        if (currentPage == "gunselection")
        {
            allPages[3].SetActive(true);
            PlaySound("gunselection");
        }
        if (currentPage == "levelselection")
        {
            allPages[4].SetActive(true);
            PlaySound("levelselection");
        }
        if (currentPage == "levelcomplete")
        {
            allPages[5].SetActive(true);
            PlaySound("levelcomplete");
        }
        if (currentPage == "levelfailed")
        {
            allPages[6].SetActive(true);
            PlaySound("levelfailed");
        }

    }
}
