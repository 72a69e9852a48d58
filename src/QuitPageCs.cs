/*
 * Shows and hides the quit confirmation together with Menu's dark background. CheckQuit toggles
 * the page, and Update handles taps on its yes and no buttons by raycast.
 */
using UnityEngine;

public class QuitPageCs : MonoBehaviour
{

    public GameObject quitPage;

    // Use this for initialization
    void Start()
    {
        quitPage.SetActive(false);
    }

    public void CheckQuit()
    {
        print("check");
        // activeInHierarchy is false when the page or a parent is inactive, so a press opens the
        // page in that case and closes it otherwise.
        if (!quitPage.gameObject.activeInHierarchy)
        {
            quitPage.SetActive(true);
            Menu._instance.blackBg.SetActive(true);
        }
        else
        {
            quitPage.SetActive(false);
            Menu._instance.blackBg.SetActive(false);
        }

    }


    void CancelQuit()
    {
        quitPage.SetActive(false);
        Menu._instance.blackBg.SetActive(false);
    }

    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100))
        {
            if (Input.GetMouseButtonDown(0))
            {

                print(hit.collider.name);
                // Application.Quit has no effect in the editor; the no button closes the page
                // after 0.3 s.
                if (hit.collider.name == "yesBtnQuit")
                {
                            Application.Quit();
                }

                if (hit.collider.name == "noBtnQuit")
                {
                    Invoke("CancelQuit", 0.3f);
                }
               

            }
        }
    }

}
