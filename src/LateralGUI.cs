/*
 * Side toolbar with four toggles and a screenshot action. maximize hides the main canvas and the
 * other side buttons for an unobstructed view. Squares shows or hides a grid object. Lock freezes
 * camera zoom and rotation through Visor3DActivity. Each toggle flips a private flag on every
 * call, so its state depends only on how many times it was called. takePhoto runs a coroutine that
 * hides the interface, saves a screenshot, shows the notification and then restores the interface.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LateralGUI : Gui
{

    public GameObject Canvas_GUI;

    public GameObject lock_btn;
    public GameObject photo_btn;
    public GameObject squares_btn;
    public GameObject squares_GO;

    public Sprite minimize_sprite;
    public Sprite maximize_sprite;
    
    public Image maximize_btn;

    public NotificationGUI Notification_GUI;

    public override void show()
    {
        base.show();
    }

    public override void hide()
    {
        base.hide();
    }

    // Use this for initialization
    void Start()
    {
        show();
    }

    /// <summary>
    /// A false value means the full interface is showing.
    /// </summary>
    private bool b_maximize = false;

    public void maximize()
    {
        b_maximize = !b_maximize;

        if (b_maximize)
        {
            Canvas_GUI.SetActive(false);

            lock_btn.SetActive(false);
            photo_btn.SetActive(false);
            squares_btn.SetActive(false);

            maximize_btn.sprite = minimize_sprite;
            // A lower alpha (80 against 128) dims the button while the view is maximized.
            maximize_btn.color = new Color32(130, 130, 130, 80);
        }else
        {
            Canvas_GUI.SetActive(true);

            lock_btn.SetActive(true);
            photo_btn.SetActive(true);
            squares_btn.SetActive(true);

            maximize_btn.sprite = maximize_sprite;
            maximize_btn.color = new Color32(130, 130, 130, 128);
        }
    }

    /// <summary>
    /// The flag starts true, so the first call flips it to false, which shows squares_GO and
    /// brightens the button.
    /// </summary>
    private bool b_squares = true;
    public void Squares()
    {
        b_squares = !b_squares;

        if (b_squares)
        {
            squares_btn.GetComponent<Image>().color = new Color32(130, 130, 130, 80);
            squares_GO.SetActive(false);
           
        }else
        {
            squares_btn.GetComponent<Image>().color = new Color32(130, 130, 130, 128);
            squares_GO.SetActive(true);
        }
    }

    private bool b_lock = false;
	public void Lock()
    {
        b_lock = !b_lock;

        if (b_lock)
        {
            // This also cancels any pending timed block, so the lock cannot be undone when a
            // block's wait ends.
            Visor3DActivity.getInstance().disableAllInteractions();
            lock_btn.GetComponent<Image>().color = new Color32(78, 131, 176, 255);
        }
        else
        {
            Visor3DActivity.getInstance().enableAllInteractions();
            lock_btn.GetComponent<Image>().color = new Color32(130, 130, 130, 128);
        }
    }

    private bool b_taking_photo = false;
	public void takePhoto()
    {
        // The flag stays set for the whole coroutine, so extra taps during a capture are ignored.
        if (!b_taking_photo)
        {
            StartCoroutine(TakeScreenshot());
        }
    }

    // Take screenshot of anime@3D
    IEnumerator TakeScreenshot()
    {
        b_taking_photo = true;

        yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1.0f);
        // maximize is used as a toggle to hide the interface, and the maximize button is hidden as
        // well so it is not in the picture.
        maximize();
        maximize_btn.gameObject.SetActive(false);

        // The capture waits one more frame end so the hidden interface is gone from the rendered
        // frame.
        yield return new WaitForEndOfFrame();

        ScreenshotManager.SaveScreenshot("Pose", "Anime Pose 3D", "png");

        // Wait for confirmation message
        yield return new WaitForSeconds(0.5f);

        // Show confirmation message
        Notification_GUI.show();

        // show GUI again
        maximize();
        maximize_btn.gameObject.SetActive(true);


        b_taking_photo = false;
    }
}
