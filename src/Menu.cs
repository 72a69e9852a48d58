/*
 * Tracks which main-menu screen the camera shows in the static currentPage and moves the camera
 * between screens. Menu, gunselection and levelselection switch through Animator triggers. Update
 * sets currentPage only once the matching animator state has nearly finished, so Show methods that
 * check currentPage ignore clicks during a transition. Store and settings instead disable the
 * animator and tween the camera with iTween. Returning from the store re-enables the animator
 * after an Invoke timed to the 3 s tween.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{


    public static Menu _instance;
    [HideInInspector]
    public Animator camAnimator;
    public GameObject storeCamPos;
    public GameObject settingCamePos;
    public GameObject menuCamPos;
    public GameObject gsCamPos;
    public GameObject blackBg;
    public GameObject buyPopUp;

    public static string currentPage;

    public static bool fromLevelComplete;

    /// <summary>
    /// Static, so the free gift is created once per app session even when the Menu scene reloads.
    /// </summary>
    public static bool isFreeGiftInstantiate;

    /// <summary>
    /// Tells the store's back button where to return: true for gun selection, false for the menu.
    /// </summary>
    public static bool fromGunSelection;

    public AudioSource menuBg;

    public GameObject freeGiftObj;

    void Start()
    {



        if (!isFreeGiftInstantiate)
        {

            isFreeGiftInstantiate = true;
            Instantiate(freeGiftObj);
        }


        buyPopUp.SetActive(false);
        blackBg.SetActive(false);

        _instance = this;
        // Camera.main must carry an Animator, because every trigger and the state polling in
        // Update go through it.
        camAnimator = Camera.main.GetComponent<Animator>();

        // Callers set this before loading Menu to start at gun selection; it is cleared here so a
        // later reload starts at the menu.
        if (fromLevelComplete)
        {

            camAnimator.SetTrigger("gunSelectionCam");
            currentPage = "gunselection";
            fromGunSelection = true;
            fromLevelComplete = false;
        }
    }

    public void ShowGunSelection()
    {
        if (currentPage == "menu")
        {
            camAnimator.SetTrigger("gunSelectionCam");
        }
    }
    public void ShowMenu()
    {
        if (currentPage == "gunselection")
        {
             camAnimator.SetTrigger("gunSelectionTomenu");
        }
    }
    public void ShowLevelSelection()
    {
        if (currentPage == "gunselection")
        {
            camAnimator.SetTrigger("gunSelToLs");
        }
    }

    public void ShowGunSelectionFrmLs()
    {
        if (currentPage == "levelselection")
        {
            camAnimator.SetTrigger("levelSelectionToGs");
        }
    }

    public void ShowStoreFromGs()
    {
        if (currentPage == "gunselection") { 
        currentPage = "store";
            // The animator is turned off so it does not overwrite the iTween camera move;
            // GsFromStore or MenuFromStore turns it back on.
            camAnimator.enabled = false;

        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", storeCamPos.transform.position.x, "y", storeCamPos.transform.position.y, "z", storeCamPos.transform.position.z, "time", 3, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", storeCamPos.transform.eulerAngles.x, "y", storeCamPos.transform.eulerAngles.y, "z", storeCamPos.transform.eulerAngles.z, "time", 3, "delay", 0, "easetype",
               "easeOutExpo"));
        }
    }
    void GsFromStore() {

        camAnimator.enabled = true;
        currentPage = "gunselection";
        fromGunSelection = true;
    }
    public void ShowGsFromStore()
    {
        // The 3 s delay equals the tween time, so the animator and currentPage are restored only
        // after the camera arrives. Until then currentPage stays "store".
        Invoke("GsFromStore", 3f);

        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", gsCamPos.transform.position.x, "y", gsCamPos.transform.position.y, "z", gsCamPos.transform.position.z, "time", 3, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", gsCamPos.transform.eulerAngles.x, "y", gsCamPos.transform.eulerAngles.y, "z", gsCamPos.transform.eulerAngles.z, "time", 3, "delay", 0, "easetype",
                "easeOutExpo"));
    }

    public void ShowStore()
    {
        if (currentPage == "menu") { 
        currentPage = "store";
        
              camAnimator.enabled = false;
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", storeCamPos.transform.position.x, "y", storeCamPos.transform.position.y, "z", storeCamPos.transform.position.z, "time", 3, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
            iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", storeCamPos.transform.eulerAngles.x, "y", storeCamPos.transform.eulerAngles.y, "z", storeCamPos.transform.eulerAngles.z, "time", 3, "delay", 0, "easetype",
                   "easeOutExpo"));
        }
    }
    void MenuFromStore() {

        camAnimator.enabled = true;
        currentPage = "menu";
        fromGunSelection = false;
    }
    public void ShowMenuFromStore()
    {

        Invoke("MenuFromStore", 3f);
        
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", menuCamPos.transform.position.x, "y", menuCamPos.transform.position.y, "z", menuCamPos.transform.position.z, "time", 3, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", menuCamPos.transform.eulerAngles.x, "y", menuCamPos.transform.eulerAngles.y, "z", menuCamPos.transform.eulerAngles.z, "time", 3, "delay", 0, "easetype",
                "easeOutExpo"));
    }

    public void MenuFromSettings()
    {
        camAnimator.enabled = true;
        currentPage = "menu";
        fromGunSelection = false;
    }
    public void ShowSettings()
    {
        print(currentPage);
        if (currentPage == "menu") { 
            camAnimator.enabled = false;
            currentPage = "settings";

            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", settingCamePos.transform.position.x, "y", settingCamePos.transform.position.y, "z", settingCamePos.transform.position.z, "time", 1.5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
            iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", settingCamePos.transform.eulerAngles.x, "y", settingCamePos.transform.eulerAngles.y, "z", settingCamePos.transform.eulerAngles.z, "time", 1.5, "delay", 0, "easetype",
                "easeOutExpo"));
        }

    }

    float playTime;
    void Update()
    {

        // Polls layer 0 every frame. The integer part of normalizedTime counts passes through the
        // state, so 0.95 to 1 is the last twentieth of the first pass. Example: while
        // "GunSelectionToLs" is at 0.97, currentPage becomes "levelselection" and keeps that value
        // after the state ends.
        AnimatorStateInfo info = camAnimator.GetCurrentAnimatorStateInfo(0);

        playTime = info.normalizedTime;

        if (playTime >= 0.95f && playTime <= 1)
        {
            // These state names must match the animator controller exactly; each finished state
            // sets the page and tells the store which screen to return to.
            if (info.IsName("defaultCam") || info.IsName("gunSelectionToMenu"))
            {
                currentPage = "menu";
                fromGunSelection = false;
            }
            if (info.IsName("gunSelectionCam") || info.IsName("LevelSelToGs"))
            {
                currentPage = "gunselection";
                fromGunSelection = true;
            }
            if (info.IsName("GunSelectionToLs"))
            {
                currentPage = "levelselection";
                fromGunSelection = true;
            }

        }
    }


}
