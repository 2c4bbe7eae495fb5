/*
 * Options menu with four panels (model, animation, light and camera) and their controls: playback,
 * field of view, height, shadows, rim, light intensity and colours. showOption opens or closes a
 * panel by id and records it in current_option. It also tells Visor3DActivity whether drags should
 * rotate the light or the camera, and blocks input briefly on each switch. Changing the model
 * covers the swap with a black overlay that LeanTween then fades out. anim_enabled is shared with
 * AnimationGUI; true means playback is paused and the next playStopAnimation resumes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsGUI : Gui {

    // MENU
    public GameObject model_options;
    public GameObject anim_options;
    public GameObject light_options;
    public GameObject camera_options;

    public GameObject center;
    public GameObject siluete;
    public GameObject siluete2;

    public Image model_btn;
    public Image anim_btn;
    public Image light_btn;
    public Image camera_btn;

    private int current_option = 0; // 0 -none, 1 -model, 2 -anim, 3 -light, 4 -camera

    /// <summary>
    /// A 0-based model index; ModelController receives it plus one.
    /// </summary>
    private int current_selected_model = 0;

    // ANIMATION

    // Slider
    public Slider anim_slider;
    public Slider fov_slider;
    public Slider height_slider;

    public Sprite sprite_play;
    public Sprite sprite_pause;

    public Image playStop_btn;

    // LIGHT
    public GameObject light_rotation;

    // CAMERA
    public Camera main_camera;

    public Camera skeletal_camera;

    public Image ambient_color;

    public Image light_color;

    public Image background_color;

    public Image black_fade;

    // Shadows, Rim, Light Intensity
    public Sprite sprite_intensity1;
    public Sprite sprite_intensity2;
    public Sprite sprite_intensity3;

    public Image Intensity_btn;

    private bool b_shadow = true;
    private bool b_rim    = true;
    private int intensity = 2;

    // Color Change text
    public Text Rim_text;
    public Text Shadow_text;

    public Text Ambient_Text;
    public Text Light_Text;
    public Text Light_angle_Text;
    public Text Background_Text;

    public Light main_light;

    public ModelController model_controller;

    public bool anim_enabled = true;

    /// <summary>
    /// selectModel recolours every slot in this array, so each one needs an Image component.
    /// </summary>
    public GameObject[] models_backgrounds_btns = new GameObject[Params.NUM_MODELS];

    /// <summary>
    /// normal_color is used for the tabs when no panel is open, selected_color for the open tab and
    /// for labels that are ON, and no_selected_color for the other tabs and for labels that are
    /// OFF.
    /// </summary>
    private Color32 normal_color =      new Color32(90, 90, 90, 255);
    private Color32 selected_color =    new Color32(74, 115, 150, 255);
    private Color32 no_selected_color = new Color32(50, 50, 50, 255);

    // GUI elements

    public override void show()
    {
        base.show();

        LocalizeTexts();
    }

    public override void hide()
    {
        base.hide();
        
    }

    // Language
    private void LocalizeTexts()
    {

        Ambient_Text.text    =  Language.Get("ambient_color",    "General");
        Light_Text.text      =  Language.Get("light_color",      "General");
        Light_angle_Text.text =  Language.Get("light_angle",     "General");
        Background_Text.text =  Language.Get("background_color", "General");

    }

    void Start()
    {
        show();
        // Start closes every panel, which leaves all four tabs in normal_color.
        hideOptions();

        black_fade.gameObject.SetActive(true);
        // Tweens the overlay alpha from 1 to 0 over one second after a 0.25 s delay, calling
        // fadeAlpha with each value.
        LeanTween.value(gameObject, fadeAlpha, 1.0f, 0, 1).setDelay(0.25f);

        ambient_color.color = RenderSettings.ambientLight;
        light_color.color = main_light.color;
        siluete.SetActive(false);
        siluete2.SetActive(false);
    }

    private void fadeAlpha(float value)
    {
        black_fade.color = new Color(black_fade.color.r, black_fade.color.g, black_fade.color.b, value);
        // The tween ends exactly on 0, so its last callback deactivates the overlay.
        if (black_fade.color.a == 0)
        {
            black_fade.gameObject.SetActive(false);
        }
    }

    public void showOption(int opt)
    {
        // Tapping the tab that is already open closes the menu instead of reopening it.
        if(opt == current_option)
        {
            hideOptions(); 
            current_option = 0;
            // Closing the light panel also ends light mode, so drags orbit the camera again.
            Visor3DActivity.getInstance().b_light_rotation = false;
        }else
        {
            Visor3DActivity.getInstance().b_light_rotation = false;
            // Zoom and rotation are suspended for half a second on each switch.
            Visor3DActivity.getInstance().blockInteractions(0.5f);

            siluete.SetActive(false);
            siluete2.SetActive(false);

            // With true, every tab is darkened before the chosen one is highlighted; an opt
            // outside 1–4 leaves all panels closed, all tabs dark and current_option unchanged.
            hideOptions(true);

            if(opt == 1)
            {
                model_options.SetActive(true);
                model_btn.color = selected_color;

                current_option = 1;

                // Because the id is unchanged, this only sends the analytics event and refreshes
                // the button highlights; no model is reloaded.
                selectModel(current_selected_model);

            }else if(opt == 2)
            {
                anim_options.SetActive(true);
                anim_btn.color = selected_color;

                current_option = 2;

            }else if(opt == 3)
            {
                light_options.SetActive(true);
                light_btn.color = selected_color;
                light_rotation.SetActive(true);

                current_option = 3;

                // While this flag is set, Visor3DActivity applies drags to the light sphere
                // instead of the camera.
                Visor3DActivity.getInstance().b_light_rotation = true;

            }else if(opt == 4)
            {
                siluete.SetActive(true);
                siluete2.SetActive(true);

                // The swatch is synced to the camera's current background each time the panel
                // opens.
                background_color.color = Visor3DActivity.getInstance().main_camera.backgroundColor;
                camera_options.SetActive(true);
                camera_btn.color = selected_color;

                current_option = 4;
            }
        }
    }

    public void hideOptions(bool b_select = false)
    {
        model_options.SetActive(false);
        anim_options.SetActive(false);
        light_options.SetActive(false);
        camera_options.SetActive(false);

        light_rotation.SetActive(false);

        if(b_select)
        {
            model_btn.color  = no_selected_color;
            anim_btn.color   = no_selected_color;
            light_btn.color  = no_selected_color;
            camera_btn.color = no_selected_color;
        }else
        {
            model_btn.color  = normal_color;
            anim_btn.color   = normal_color;
            light_btn.color  = normal_color;
            camera_btn.color = normal_color;
        }

    }

    public void selectModel(int id_model)
    {
        Analytics.GetInstance().SendEvent("Select Model", "select_model_" + id_model);
        // Reselecting the current model skips the reload and the fade.
        if (id_model != current_selected_model)
        {
            black_fade.gameObject.SetActive(true);
            // The overlay is made fully opaque at once, so the model swap happens behind black.
            black_fade.color = new Color(0, 0, 0, 1.0f);
            model_controller.InstantiateModel(id_model + 1);
            current_selected_model = id_model;

            if( anim_enabled)
            {
                // If playback was paused (flag true), it is resumed on the new model.
                playStopAnimation();
            }

            LeanTween.value(gameObject, fadeAlpha, 1.0f, 0, 1).setDelay(0.25f);
        }

        // For example, with id_model = 1, button 1 gets the dark teal at alpha 170 and the others
        // a near-transparent cyan at alpha 1.
        for(int i = 0; i < models_backgrounds_btns.Length; i++)
        {
            if(i == id_model)
            {
                models_backgrounds_btns[i].GetComponent<Image>().color = new Color32(1, 88, 111, 170);
            }else
            {
                models_backgrounds_btns[i].GetComponent<Image>().color = new Color32(0, 202, 255, 1);
            }
        }
    }

    /// <summary>
    /// With the flag true, this shows the pause icon, resumes playback and sets the flag to false;
    /// with it false, it shows the play icon, pauses and sets it to true.
    /// </summary>
    public void playStopAnimation()
    {
        if( anim_enabled)
        {
            playStop_btn.sprite = sprite_pause;
            model_controller.ResumeAnimation();

        }else
        {
            playStop_btn.sprite = sprite_play;
            model_controller.PauseAnimation();
        }
        anim_enabled = !anim_enabled;
    }

    public void OnChangeSliderValue()
    {
        // The slider only scrubs while paused; during playback Update drives it instead.
        if( anim_enabled)
        {
            model_controller.setAnimPos(anim_slider.value);
        }
        
    }

    public void OnChangeFOVSliderValue()
    {
        // FOV = 20 + 100·v; for example, v = 0.15 gives 35°, the value at which Visor3DActivity's
        // distance limits are unscaled. Both cameras are kept at the same FOV.
        main_camera.fieldOfView = 20 + 100.0f*fov_slider.value;
        skeletal_camera.fieldOfView = 20 + 100.0f * fov_slider.value;
    }

    public void OnChangeHeightSliderValue()
    {
        // The slider scales a height of 1.872 units; for example, v = 0.5 raises the center to y =
        // 0.936.
        center.transform.localPosition = new Vector3(0,height_slider.value*1.872f,0);
    }

    public void enableShadow()
    {

        // A true flag means shadows are currently on, so this branch switches them off; the flag
        // is flipped afterwards.
        if(b_shadow)
        {
            Shadow_text.text = Language.Get("shadows", "General") + " OFF";
            Shadow_text.color = no_selected_color;

            main_light.shadows = LightShadows.None;

        }else
        {
            Shadow_text.text = Language.Get("shadows", "General") + " ON";
            Shadow_text.color = selected_color;

            main_light.shadows = LightShadows.Hard;
        }

         b_shadow = !b_shadow;
    }

    public void enableRim()
    {

        if(b_rim)
        {
            Rim_text.text   = Language.Get("rim", "General") + " OFF";
            Rim_text.color = no_selected_color;

        }else
        {
            Rim_text.text = Language.Get("rim", "General") + " ON";
            Rim_text.color = selected_color;

        }

        // The flag is flipped before the call, so ModelController receives the new state.
        b_rim = !b_rim;

        model_controller.enableRim(b_rim);
    }

    public void changeItensity()
    {

        // Cycles 2 → 3 → 1 → 2; from the starting value of 2, the first tap gives 1.5 intensity.
        intensity += 1;
        if(intensity == 4)
        {
            intensity = 1;
        }

        if(intensity == 1)
        {
            Intensity_btn.sprite = sprite_intensity1;
            main_light.intensity = 0.5f;
        }else if(intensity == 2)
        {
            Intensity_btn.sprite = sprite_intensity2;
            main_light.intensity = 1.0f;
        }else if(intensity == 3)
        {
            Intensity_btn.sprite = sprite_intensity3;
            main_light.intensity = 1.5f;
        }
    }

    public void changeAmbientColor(Color32 a_color)
    {
        // The swatch and the scene ambient colour are always set together.
        ambient_color.color = a_color;
        RenderSettings.ambientLight = a_color;
    }

    public void changeLightColor(Color32 l_color)
    {
        light_color.color = l_color;
        main_light.color = l_color;
    }

    void Update()
    {
        // While playing (flag false), the slider follows the model's animation position every
        // frame.
        if(! anim_enabled)
        {
            anim_slider.value = model_controller.getAnimPos();
        }
    }
}
