/*
 * Drives the level-selection screen from the saved unlockedLevels count. Start makes sure at least
 * one level is unlocked, hides the lock icons of unlocked levels and puts the shared cursor indx
 * on the newest one. Next and previous clicks arrive either as UI callbacks or as raycast hits in
 * Update; they move indx and show or slide the matching level sets or icons. The continue button
 * fades to half alpha when indx points past the unlocked range. Continuing writes selectedLevel
 * and Loading.LevelToLoad and switches to LoadingScene, and LoadCurrentLevel buttons reach
 * LevelNames through the static _instance that Start sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionCs : MonoBehaviour {

    /// <summary>
    /// One-based number of the level being played; being static, it survives scene loads, so
    /// OnMouseDownBtns can rebuild "Level" + selectedLevel for a retry.
    /// </summary>
    public static int selectedLevel;
    public GameObject levelsObj;
    public GameObject continueBtn;
    public GameObject[] allLevelIcons;
    /// <summary>
    /// Indexed by level number minus one; Start hides the first unlockedLevels entries, so this
    /// array needs at least that many.
    /// </summary>
    public GameObject[] allLevelLockIcons;
    /// <summary>
    /// Local x of levelsObj for each cursor value; the nextBtn branch of Update stops at the last
    /// entry.
    /// </summary>
    public float[] levelsObjPositions;

    public Text totalMoneyTxt;

    public static LevelSelectionCs _instance;

    public GameObject LevelsParent;
    public GameObject[] LevelSets;
    public string[] LevelNames;
    public Text levelsRemaing;

    public GameObject nexT, PreV;

    /// <summary>
    /// Zero-based cursor shared by the continue, next and previous handlers; a value below
    /// unlockedLevels points at a playable level.
    /// </summary>
    int indx;

    void Start()
    {
        _instance = this;
		totalMoneyTxt.text=PlayerPrefs.GetInt("totalmoney").ToString();

        print("total levels unlocked " + PlayerPrefs.GetInt("unlockedLevels"));
        // A missing key reads as 0, so on a first run the count is raised to one unlocked level.
        if (PlayerPrefs.GetInt("unlockedLevels") != 0)
        {
        }
        else
        {
            PlayerPrefs.SetInt("unlockedLevels", 1);
        }

        // Example: with 3 levels unlocked, lock icons 0 to 2 are hidden and indx below becomes 2.
        for (int i = 0; i < PlayerPrefs.GetInt("unlockedLevels"); i++)
        {
            allLevelLockIcons[i].SetActive(false);
        }

        indx = PlayerPrefs.GetInt("unlockedLevels")-1;

        print("++ unlocked levels " + PlayerPrefs.GetInt("unlockedLevels"));
    }

    public void UnlockAllLevelsTest()
    {
        print("unlocke all levels");
    }

    void OnEnable()
    {
        MenuCs.lastLoadedPage = "levelselection";
    }

    void UnLockLevels(int UnlockNum) {

        PlayerPrefs.SetInt("unlockedLevels", UnlockNum);
    }

    /// <summary>
    /// With indx 2, selectedLevel becomes 3 and LevelNames[2] is loaded. LevelToLoad is set after
    /// the LoadLevel call and still reaches the loading scene, because the scene switch is not
    /// immediate.
    /// </summary>
    void LoadCurrentLevel() {
        selectedLevel = indx + 1;
        Application.LoadLevel("LoadingScene");
        Loading.LevelToLoad = LevelNames[selectedLevel - 1];
       print("loading level is " + Loading.LevelToLoad);
    }

    public void OnContinueGame() {
        print("index " + indx);
        print("levels " + PlayerPrefs.GetInt("unlockedLevels"));

        {

            // The 0.3 s Invoke delays the load; a cursor at or past unlockedLevels does nothing,
            // e.g. indx 3 with 3 levels unlocked.
            if (indx < PlayerPrefs.GetInt("unlockedLevels")) {
                Invoke("LoadCurrentLevel", .3f);
            }

        }
    }

/// <summary>
/// After the increment LevelSets[indx - 1] is shown, and indx wraps to 0 once it passes the last
/// index. With 3 sets: indx 2 becomes 3, set 2 shows and indx wraps to 0; the next click gives indx
/// 1 and shows set 0.
/// </summary>
public void NextBtnClick()
{
    
    if (indx <= LevelSets.Length)
    {
        indx++;
        for (int i = 0; i < LevelSets.Length; i++)
        {
            LevelSets[i].SetActive(false);
            if (i == indx - 1)
                LevelSets[indx - 1].SetActive(true);
        }
       

        if (indx > LevelSets.Length - 1)
        {
            indx = 0;
           
        }
       

    }
}

    public void SecretLevelPlayclick()
    {
        AdManager.instance.BuyItem(Shop.Level, true);
	}

/// <summary>
/// After the decrement LevelSets[indx - 1] is shown, and reaching 0 resets indx to LevelSets.Length
/// so the last set shows. With 3 sets: indx 2 becomes 1 and shows set 0; the next click hides all
/// sets, sets indx to 3 and shows set 2.
/// </summary>
public void PrevBtnClick()
{
    if (indx >= 0)
    {
        indx--;
        for (int i = 0; i < LevelSets.Length; i++)
        {
            LevelSets[i].SetActive(false);
            if (i == indx - 1)
                LevelSets[indx - 1].SetActive(true);
        }

        if (indx <= 0)
        {

            indx = LevelSets.Length;
            print("length "+LevelSets.Length);
            for (int i = 0; i < LevelSets.Length; i++)
            {
                LevelSets[i].SetActive(false);
                
            }
            LevelSets[indx - 1].SetActive(true);
            
        }
        

    }
}

    /// <summary>
    /// Only level 1 is handled. A btscount of 0 or less hides the Images on children 2 to 4 of the
    /// first icon, and any other count shows them; the loop runs for i = 0 only. Other
    /// selectedLevel values change nothing.
    /// </summary>
    void AssignCurrentScore() {
        print("selected level is "+selectedLevel);
        switch (selectedLevel)
        {
            case 1:
                if (GameManager.instance.btscount <= 0)
                {
                    for (int i = 0; i <= selectedLevel - 1; i++)
                    {
                        print("FIRST LEVEL SHOW");
                        allLevelIcons[i].transform.GetChild(2).GetComponent<Image>().enabled = false;
                        allLevelIcons[i].transform.GetChild(3).GetComponent<Image>().enabled = false;
                        allLevelIcons[i].transform.GetChild(4).GetComponent<Image>().enabled = false;
                    }
                }
                else {
                    print("GOTO ELSE CONDITION");
                    for (int i = 0; i <= selectedLevel - 1; i++)
                    {
                        allLevelIcons[i].transform.GetChild(2).GetComponent<Image>().enabled = true;
                        allLevelIcons[i].transform.GetChild(3).GetComponent<Image>().enabled = true;
                        allLevelIcons[i].transform.GetChild(4).GetComponent<Image>().enabled = true;
                    }
                }
                
                break;


            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
        }
    }

    void Update() {
        // Shows e.g. "3/100" with three levels unlocked; the 100 is fixed text.
        levelsRemaing.text = (PlayerPrefs.GetInt("unlockedLevels"))+"/"+100;

       Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
       RaycastHit hit;
       // Clicks on the 3D continue, next and previous buttons are found by a raycast of up to 100
       // units and matched by collider name. They act only in the frame the left button goes down.
       if (Physics.Raycast(ray, out hit, 100))
        {
            if (Input.GetMouseButtonDown(0))
            { 
                //What object did it hit?
                
                Debug.DrawLine(ray.origin, hit.point);
                if (hit.collider.name == "continueBtn")
                {

                    print("index " + indx);
                    print("levels " + PlayerPrefs.GetInt("unlockedLevels"));

                    {

                        if (indx < PlayerPrefs.GetInt("unlockedLevels"))
                        {
                            Invoke("LoadCurrentLevel", .3f);
                        }

                    }
                }
                if (hit.collider.name == "nextBtn")
                {
                    // There is no wrap here, so at the last position nothing moves. Otherwise
                    // levelsObj slides over 1 s, every icon shrinks to 0.7 and the selected icon
                    // returns to full size.
                    if (indx < levelsObjPositions.Length - 1)
                    {
                        indx++;
                        print("indx  " + indx);
                        iTween.MoveTo(levelsObj.gameObject, iTween.Hash("x", levelsObjPositions[indx], "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                        for (int i = 0; i < allLevelIcons.Length; i++)
                        {
                            iTween.ScaleTo(allLevelIcons[i].gameObject, iTween.Hash("x", .7, "y", .7, "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                        }
                        iTween.ScaleTo(allLevelIcons[indx].gameObject, iTween.Hash("x", 1, "y", 1, "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));

                        

                    }

                    // Alpha 0.5 marks a locked level. With 2 levels unlocked, indx 2 fades the
                    // continue button to 0.5 and indx 1 brings it back to 1.
                    if (indx >= PlayerPrefs.GetInt("unlockedLevels"))
                    {
                        iTween.FadeTo(continueBtn.gameObject, iTween.Hash("alpha", 0.5, "time", 1, "delay", 0, "easetype", "linear", "islocal", true));
                    }
                    else {

                        iTween.FadeTo(continueBtn.gameObject, iTween.Hash("alpha", 1, "time", 1, "delay", 0, "easetype", "linear", "islocal", true));
                    }

                }
                if (hit.collider.name == "prevBtn")
                {
                    if (indx >= 0)
                    {
                        indx--;
                        print("pre " + indx);
                        // Going below 0 wraps to the last icon with a 0.01 s move, a jump instead
                        // of a slide across the row. This indexes levelsObjPositions by
                        // allLevelIcons.Length - 1, so both arrays are expected to have the same
                        // length.
                        if (indx < 0)
                        {
                            indx = allLevelIcons.Length - 1;
                            iTween.MoveTo(levelsObj.gameObject, iTween.Hash("x", levelsObjPositions[indx], "time", .01, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                        }
                        else {
                            iTween.MoveTo(levelsObj.gameObject, iTween.Hash("x", levelsObjPositions[indx], "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                        }

                        for (int i = 0; i < allLevelIcons.Length; i++)
                        {
                            iTween.ScaleTo(allLevelIcons[i].gameObject, iTween.Hash("x", .7, "y", .7, "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                        }
                        iTween.ScaleTo(allLevelIcons[indx].gameObject, iTween.Hash("x", 1, "y", 1, "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));

                    }

                    print("current index is " + indx);
                    if (indx >= PlayerPrefs.GetInt("unlockedLevels"))
                    {
                        iTween.FadeTo(continueBtn.gameObject, iTween.Hash("alpha", 0.5, "time", 1, "delay", 0, "easetype", "linear", "islocal", true));
                    }
                    else {

                        iTween.FadeTo(continueBtn.gameObject, iTween.Hash("alpha", 1, "time", 1, "delay", 0, "easetype", "linear", "islocal", true));
                    }
                }
            }
        }
    }
}
