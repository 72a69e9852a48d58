/*
 * Gives a level button its number from its own GameObject name and starts that level if it is
 * unlocked; otherwise it hands the request to AdManager.BuyItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadCurrentLevel : MonoBehaviour {

    public int currentLevelNum;
    public Text LevelText;

	// Use this for initialization
	void Start () {
        string levelNumStr;
        // A name longer than five characters yields two characters from index 3, and a shorter
        // name yields one. A slice like "7)" is cut to "7" before parsing, while "12" parses as
        // 12.
        if (gameObject.name.Length > 5)
        {
            levelNumStr = gameObject.name.Substring(3, 2);
        }
        else {
            levelNumStr = gameObject.name.Substring(3, 1);
        }

        if (levelNumStr.Substring(1) == ")")
            levelNumStr = levelNumStr.Remove(1);
        currentLevelNum = int.Parse(levelNumStr);
        LevelText.text = string.Empty + currentLevelNum;
	}

    public void OnCurrentLevelLoad() {
        print("currentLevelNum " + currentLevelNum);
        print("levels " + PlayerPrefs.GetInt("unlockedLevels"));

        if (currentLevelNum <= PlayerPrefs.GetInt("unlockedLevels"))
        {
            LevelSelectionCs.selectedLevel = currentLevelNum;
            Application.LoadLevel("LoadingScene");
            Loading.LevelToLoad = LevelSelectionCs._instance.LevelNames[currentLevelNum - 1];
            print("Level" + currentLevelNum);
        }
        else
        {
            AdManager.instance.BuyItem(Shop.Level, true);
        }
    }
}
