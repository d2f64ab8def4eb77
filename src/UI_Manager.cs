/*
 * Switches the VR scene between menu mode and play mode. In menus the racket is hidden and only
 * the chosen hand's pointer line and its second child are shown. In play the racket is bound to
 * that hand and both pointers are turned off. Handedness is read and flipped through gm.pfScript,
 * which saves each change. Each frame it also passes the normalized slow-motion reserve to the
 * slowdown meter.
 */
using UnityEngine;

public class UI_Manager : MonoBehaviour
{
    // Screens
    public bool gameMenuActive;
    public GameObject basicStartScreen;
    public GameObject basicGameOverScreen;
    public GameObject basicGameMenu;

    // Scene Items
    public GameObject racketGO;
    public GameObject leftHandCont;
    public GameObject rightHandCont;
    public GameObject toggleLeftButton;
    public GameObject toggleRightButton;
    public SlowdownMeterScript slowdownMeterScript;

    // Script References
    public GM_Script gm;

    private void Update()
    {
        // Example: slowJuice 3 out of slowJuiceMax 6 gives 0.5, a half-full meter.
        float normalizedSlowdownValue = gm.slowJuice/gm.slowJuiceMax;
        slowdownMeterScript.setSlowdownMeter(normalizedSlowdownValue);
    }

    public void setGameMenuActive(bool isActive)
    {
        bool isLeft = gm.pfScript.getHand();

        // Only the button for the hand not in use is shown, so pressing it selects that hand.
        if (isLeft)
        {
            toggleLeftButton.SetActive(false);
            toggleRightButton.SetActive(true);
        } else
        {
            toggleLeftButton.SetActive(true);
            toggleRightButton.SetActive(false);
        }

        // setMenuMode also toggles the racket, so opening the menu hides it and closing it rebinds
        // it to the current hand.
        setMenuMode(isActive);
        basicGameMenu.SetActive(isActive);
    }

    public void setBasicStartUI(bool isActive)
    {
        basicStartScreen.SetActive(isActive);
    }

    public void setEndGameUI(bool isActive)
    {
        // Menu mode is entered whether the game-over screen is being shown or hidden.
        setMenuMode(true);
        basicGameOverScreen.SetActive(isActive);
    }

    public void setMenuMode(bool isActive)
    {
        bool isLeftHanded = gm.pfScript.getHand();

        gameMenuActive = isActive;
        racketGO.SetActive(!isActive);

        if (isActive)
        {
            // Activate the correct hand UI and disable the other one
            leftHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = isLeftHanded;
            rightHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = !isLeftHanded;

            // GetChild(1) needs each controller to have at least two children; the second is shown
            // only on the pointing hand.
            leftHandCont.transform.GetChild(1).gameObject.SetActive(isLeftHanded);
            rightHandCont.transform.GetChild(1).gameObject.SetActive(!isLeftHanded);
        }
        else
        {
            // Activate the tennis racket, bind it to the correct hand and turn off the menu UIs
            racketGO.GetComponent<RacketScript>().setTennisHand(isLeftHanded);

            // Disable both hand UIs
            leftHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = false;
            rightHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = false;
            leftHandCont.transform.GetChild(1).gameObject.SetActive(false);
            rightHandCont.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void switchHands()
    {
        // Switch the handedness, set the UIs correctly
        gm.pfScript.switchHand();

        // Read back after the switch, so the pointer and button states below match the saved
        // value.
        bool isLeft = gm.pfScript.getHand();

        leftHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = isLeft;
        rightHandCont.GetComponent<UnityEngine.XR.Interaction.Toolkit.XRInteractorLineVisual>().enabled = !isLeft;

        leftHandCont.transform.GetChild(1).gameObject.SetActive(isLeft);
        rightHandCont.transform.GetChild(1).gameObject.SetActive(!isLeft);

        // Same button rule as setGameMenuActive: show only the button for the other hand.
        if (isLeft)
        {
            toggleLeftButton.SetActive(false);
            toggleRightButton.SetActive(true);
        }
        else
        {
            toggleLeftButton.SetActive(true);
            toggleRightButton.SetActive(false);
        }
    }
}
