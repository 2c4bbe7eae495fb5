/*
 * Builds a grid of 70 animation buttons at startup and, when one is clicked, loads the matching
 * animation clip into the model. Awake fills two parallel arrays of display keys and clip names.
 * It then clones a template button for each entry, tints it by its category band and names it
 * "Anim" plus its 1-based index. loadAnimation parses that index back out of the button name, so
 * the names and the order of both arrays must stay in step. show relocalizes the headings, and
 * hide resets the scroll panel before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationGUI : Gui
{

    public GameObject anim_reference;

    public Transform parent_transform;
    private int id_selected_animation;

    public Text title;
    public Text color1_text;
    public Text color2_text;
    public Text color3_text;
    public Text color4_text;

    public Image color1_im;
    public Image color2_im;
    public Image color3_im;
    public Image color4_im;

    /// <summary>
    /// These four tints mark the category bands of the buttons, and Awake copies them onto the four
    /// legend images so the legend matches the grid.
    /// </summary>
    public Color32 color1 = new Color32(65, 101, 131, 255);
    public Color32 color2 = new Color32(206, 193, 93, 255);
    public Color32 color3 = new Color32(32, 110, 78, 255);
    public Color32 color4 = new Color32(206, 123, 93, 255);

    public GameObject scroll_panel;

    public ModelController model_controller;

    public OptionsGUI options_GUI;

    /// <summary>
    /// Both arrays are replaced in Awake, and an index i in one array pairs with the same index in
    /// the other.
    /// </summary>
    public string[] animations_names = new string[70];

    /// <summary>
    /// Entry i is the clip name passed to ModelController when button i+1 is clicked, so it must
    /// have at least as many entries as animations_names.
    /// </summary>
    public string[] animations_correspondency_names = new string[70];

    public override void show()
    {
        base.show();

        title.text = Language.Get("animations", "General").ToUpper();
        color1_text.text = Language.Get("static",   "General").ToUpper();
        color2_text.text = Language.Get("dynamic",  "General").ToUpper();
        color3_text.text = Language.Get("down",     "General").ToUpper();
        color4_text.text = Language.Get("fight",    "General").ToUpper();
    }

    public override void hide()
    {
        // The scroll panel is moved back to local x = -10 on every hide, so the list reopens at
        // that position rather than where it was left.
        scroll_panel.transform.localPosition = new Vector3(-10, 0f, 0f);
        base.hide();
    }

    // Use this for initialization
    void Awake () 
    {		
        // The order here fixes each button's number and colour band; inserting an entry shifts
        // every later button across the 20, 27 and 42 boundaries used below. Each name is also a
        // sprite file name and a localization key.
        animations_names = new string[70]{"idle", "greet1", "greet2", "greet3",  "shout", "reverence",
                                    "handshake", "salute", "thinking1",  "thinking2", "embarrased1", "embarrased2",
                                    "scratching", "crossarms", "nod", "refuse", "offer",
                                    "pose1", "pose2", "pose3",
                                    "walk", "run","sprint", "turn", 
                                    "jump1", "jump2",  "jump3", 
                                    "sit1", "sit2", "sit3", "sit4", "sit5", "sit6", "squatting", "crawl",
                                    "pickup", 
                                    "crouchdown", "crouch", "crouchup", 
                                    "crouchwalk", 
                                    "liedown1", "liedown2", 
                                    "punch1", "punch2", "punch3", "punch4", 
                                    "kick1", "kick2", "kick3", "kick4",  "kick5", "kick6", 
                                    "forward", "roll", "getup",
                                    "guard1", "guard2", 
                                    "damage1", "damage2", "damage3", "damage4", "damage5", "damage6", 
                                    "down1", "down2", "down3", "down4", 
                                    "atack1", "atack2", "power"
                                    };
        animations_correspondency_names = new string[70]{"idle_10", "greet_00", "greet_01", "greet_02",  "greet_03", "greet_04",
                                    "handshake_00", "salute_00", "embar_00", "thinking_00", "embar_01", "lookdown_00",
                                    "scratchhead_00", "crossarms_00", "nod_01", "refuse_01", "offerhug_00",
                                    "pose_02", "pose_01", "pose_00",
                                    "walk_00", "run_00", "sprint_00", "turn_10", 
                                    "jump_10", "jump_11",  "jump_20", 
                                    "sit_00", "sit_01", "sit_02", "sit_03", "sit_04", "sit_05", "sit_06", "crawl_10",
                                    "pickup_10", 
                                    "crouchdown_10", "crouchidle_10", "crouchup_10", 
                                    "crouchwalk_10", 
                                    "liedown_02", "liedown_05", 
                                    "punch_20", "punch_21", "punch_22", "punch_23", 
                                    "kick_20", "kick_21", "kick_22", "kick_23", "kick_24", "kick_25", 
                                    "forward_20_p", "forwardroll_10_p", "getup_20_p",
                                    "guard_20", "guard_21", 
                                    "damage_20", "damage_21", "damage_22", "damage_23", "damage_24", "damage_25", 
                                    "down_20_p", "down_21", "down_22", "down_23", 
                                    "special_20", "special_21", "storepower_20"
                                    };

        // The loop runs over animations_names.Length, so the clip array is indexed with the same i
        // when a button is clicked.
        for (int i = 0; i < animations_names.Length; i++)
        {
            GameObject instance_anim = UnityEngine.Object.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Anim1"));
            // For example, i = 0 gives "Anim1", and loadAnimation turns that back into index 0.
            instance_anim.name = "Anim" + (i + 1);

            // Index bands: 0–19 use color1 (static), 20–26 use color2 (dynamic), 27–41 use color3
            // (down) and 42–69 use color4 (fight); for example, i = 25 ("jump2") gets color2.
            if ( i < 20 )
            {
                instance_anim.GetComponent<Image>().color = color1;
            }else if( i < 27 )
            {
                instance_anim.GetComponent<Image>().color = color2;
            }else if( i < 42 )
            {
                instance_anim.GetComponent<Image>().color = color3;
            }else
            {
                instance_anim.GetComponent<Image>().color = color4;
            }

            instance_anim.transform.FindChildByName("Image_pose").GetComponent<Image>().sprite = Resources.Load<Sprite>
                                ("Animations/Adam/" + animations_names[i]);

            // The same key that names the sprite is looked up in the "Animations" language table
            // for the caption.
            instance_anim.transform.FindChildByName("Text").GetComponent<Text>().text = Language.Get(animations_names[i],
                                                                                            "Animations").ToUpper();
            instance_anim.transform.FindChildByName("Number_text").GetComponent<Text>().text = (i + 1).ToString();
            
            instance_anim.transform.SetParent(parent_transform);
            // The scale is reset after parenting, so each clone shows at unit local scale whatever
            // the parent's scale.
            instance_anim.transform.localScale = new Vector3(1,1,1);
        }

        color1_im.color = color1;
        color2_im.color = color2;
        color3_im.color = color3;
        color4_im.color = color4;

    }

    public void loadAnimation(GameObject animation_GO)
    {
        // The button's name is the only link to its entry. For example, "Anim12" becomes "12",
        // then index 11, which loads "lookdown_00". A name without a numeric suffix makes
        // int.Parse throw.
        int anim_id = int.Parse(animation_GO.name.Replace("Anim", string.Empty)) - 1;

        Analytics.GetInstance().SendEvent("Select Animation", "select_animation_" + anim_id);

        model_controller.loadAnimation(animations_correspondency_names[anim_id]);

        // A true flag here means playback is paused, and playStopAnimation then resumes it and
        // clears the flag, so the newly loaded clip starts playing.
        if( options_GUI.anim_enabled)
        {
            options_GUI.playStopAnimation();
        }
        hide();
    }

    // Use this for initialization
    void Start()
    {
        // The panel starts closed, and hide also resets the scroll offset.
        hide();
    }
}
