/*
 * Makes any 3D object with a collider act as a button. A press plays the click sound when soundKey
 * is 0, punches the scale and, 0.1 s later, runs the action chosen by the object's own name. Names
 * map to Menu screen changes, scene loads and closing popups, so renaming an object in the scene
 * changes or removes its action.
 */
using UnityEngine;

public class OnMouseDownBtns : MonoBehaviour {

    AudioClip btnSound;

	// Use this for initialization
	void Start () {
        // The as cast leaves btnSound null if the resource is missing or is not an AudioClip.
        btnSound = Resources.Load("buttonSound") as AudioClip;
	}


    void OnClickFun() {
        if (gameObject.name == "playBtn")
        {
            Menu._instance.ShowGunSelection();
        }
        if (gameObject.name == "gunSelBack")
        {
            Menu._instance.ShowMenu();
        }
        if (gameObject.name == "levelSelBack")
        {
            Menu._instance.ShowGunSelectionFrmLs();
        }

        if (gameObject.name == "continueGsBtn")
        {
        }
        if (gameObject.name == "storeBtn")
        {
            Menu._instance.ShowStore();
        }
        if (gameObject.name == "storeBack")
        {
            // Returns to whichever screen the store was opened from, as recorded in
            // Menu.fromGunSelection.
            if(Menu.fromGunSelection)
            Menu._instance.ShowGsFromStore();
            else
                Menu._instance.ShowMenuFromStore();
            
        }

        if (gameObject.name == "lcNext")
        {
            Menu.fromLevelComplete = true;
            Application.LoadLevel("Menu");

        }


        if (gameObject.name == "homeBtnLc" || gameObject.name == "homeBtnLf")
        {
            Application.LoadLevel("Menu");
        }

        if (gameObject.name == "lFNext")
        {
            Application.LoadLevel("LoadingScene");
			// Retry rebuilds the scene name from the number, so selectedLevel 4 gives "Level4";
			// level selection uses LevelNames instead.
			Loading.LevelToLoad = "Level" + LevelSelectionCs.selectedLevel;
        }

        if (gameObject.name == "fbShare")
        {
            GunSelectionCs._instance.AfterSharedSuccessfully();
        }

        if (gameObject.name == "settingBtn")
        {
            Menu._instance.ShowSettings();
        }

        if (gameObject.name == "lb_btn")
        {
            print("leaderboard");
        }

        if (gameObject.name == "ach_btn")
        {
            print("achievement");
        }

        if (gameObject.name == "mgBtn")
        {
            print("for all more games");
        }

        if (gameObject.name == "noBtnBuy")
        {
            Menu._instance.buyPopUp.SetActive(false);
            Menu._instance.blackBg.SetActive(false);
        }

        if (gameObject.name == "yesBtnBuy")
        {
            Menu._instance.buyPopUp.SetActive(false);
            Menu._instance.blackBg.SetActive(false);
            Menu._instance.ShowStoreFromGs();
        }
    }

    void OnMouseDown()
    {

        if (PlayerPrefs.GetInt("soundKey") == 0)
        {
            AudioSource.PlayClipAtPoint(btnSound, transform.position);
        }
        // The punch is -15% of the current scale, e.g. a scale of 2 punches by -0.3.
        iTween.PunchScale(gameObject, iTween.Hash("x", gameObject.transform.localScale.x * -.15f, "y", gameObject.transform.localScale.y * -.15f, "time", 0.5));


        Invoke("OnClickFun", 0.1f);


    }
}
