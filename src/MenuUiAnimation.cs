/*
 * Plays the main menu's entrance animation on Start and keeps the screen from sleeping.
 */
using UnityEngine;

public class MenuUiAnimation : MonoBehaviour
{

    public GameObject playBtn, setBtn, storeBtn, titleParent, achBtn, lbBtn;
    // Use this for initialization

    void Start()
    {
        ButtonsTwn();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void ButtonsTwn()
    {
        // MoveFrom starts each button 800 units below its local position and eases it back,
        // staggered at 0.8, 0.95 and 1.05 s. The title swings in from -90 degrees on x, and the
        // two small buttons pop from zero scale at 1.5 and 1.7 s.
        iTween.MoveFrom(playBtn.gameObject, iTween.Hash("y", -800, "time", 1f, "delay", .8, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveFrom(setBtn.gameObject, iTween.Hash("y", -800, "time", 1f, "delay", .95, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveFrom(storeBtn.gameObject, iTween.Hash("y", -800, "time", 1f, "delay", 1.05, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.RotateFrom(titleParent.gameObject, iTween.Hash("x", -90, "time", 1.5f, "delay", .1, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));

        iTween.ScaleFrom(achBtn, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleFrom(lbBtn, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "delay", 1.7f, "easetype", iTween.EaseType.easeOutElastic));
    }

    void OnEnable()
    {
        MenuCs.lastLoadedPage = "menu";
    }
}
