/*
 * Pages through help screens one at a time. It shows the first screen on start, moves forward or
 * back on request, and hides the prev or next button when either end is reached.
 */
using System.Linq;
using UnityEngine;

public class HelpScreenScript : MonoBehaviour
{
    public Transform[] screens;
    private int currentScreen = 0;

    public GameObject buttonNextScreen;
    public GameObject buttonPrevScreen;

    void Start()
    {
        // check for purchase
        var purchaseComponent = FindObjectOfType (typeof(PurchaseController)) as PurchaseController;
        // A purchased game drops the last screen; with an empty array, Take(-1) still yields an
        // empty array.
        if (purchaseComponent != null)
        {
            if (purchaseComponent.IsPurchased())
            {
                // remove final page from being used
                screens = screens.Take(screens.Length - 1).ToArray();
            }
        }

        // Starts on screen 0, so prev is always hidden. Next is also hidden when fewer than two
        // screens remain, e.g. a single screen left after the purchase trim.
        DisableButton(buttonPrevScreen);
        if (screens.GetLength(0) < 2)
        {
            DisableButton(buttonNextScreen);
        }
        if (screens.GetLength(0) > 0)
        {
            Activate(screens[0]);
        }
    }

    private void EnableButton(GameObject button)
    {
        button.renderer.enabled = true;

        // GetComponentInChildren<Transform>() returns the button's own transform, and iterating a
        // Transform walks its direct children, so each child's renderer is toggled too.
        foreach (Transform child in button.GetComponentInChildren<Transform>())
        {
            child.renderer.enabled = true;
        }

        button.collider.isTrigger = false;
    }

    private void DisableButton(GameObject button)
    {
        button.renderer.enabled = false;

        foreach (Transform child in button.GetComponentInChildren<Transform>())
        {
            child.renderer.enabled = false;
        }

        // The collider is kept but turned into a trigger while hidden; EnableButton turns it back.
        button.collider.isTrigger = true;
    }

    private void Activate(Transform obj)
    {
        obj.gameObject.active = true;
        foreach (Transform child in obj.GetComponentInChildren<Transform>())
        {
            Activate(child);
        }
    }

    private void Deactivate(Transform obj)
    {
        // Children are cleared before the parent, the reverse of Activate's order.
        foreach (Transform child in obj.GetComponentInChildren<Transform>())
        {
            Deactivate(child);
        }
        obj.gameObject.active = false;
    }

    public void GotoNextScreen()
    {
        // With three screens, going from 0 to 1 reveals prev, and going from 1 to 2 reaches the
        // last index and hides next.
        if (currentScreen < (screens.GetLength(0) - 1))
        {
            currentScreen++;

            EnableButton(buttonPrevScreen);
            Deactivate(screens[currentScreen - 1]);
            Activate(screens[currentScreen]);

            if (currentScreen == (screens.GetLength(0) - 1))
            {
                DisableButton(buttonNextScreen);
            }
        }
    }

    public void GotoPrevScreen()
    {
        if (currentScreen > 0)
        {
            currentScreen--;

            EnableButton(buttonNextScreen);
            Deactivate(screens[currentScreen + 1]);
            Activate(screens[currentScreen]);

            if (currentScreen == 0)
            {
                DisableButton(buttonPrevScreen);
            }
        }

    }
}
