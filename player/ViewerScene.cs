// The viewer's scene, made in code as Unity would load it: the objects that the scripts find,
// their components and the values the inspector sets. There is no art: no meshes, and textures
// and sprites only where a script reads them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in the order a loaded one would have it; Player calls build once, after
/// Engine.Reset and before the first frame, so none of these scripts gets Awake or OnEnable until
/// the first RunFrame wakes every active root.
/// </summary>
public static class ViewerScene
{
	// The figure's clips, as AnimationGUI names them.
	const string CLIPS = "idle_10 greet_00 greet_01 greet_02 greet_03 greet_04 handshake_00 salute_00 embar_00 thinking_00 embar_01 lookdown_00 " +
		"scratchhead_00 crossarms_00 nod_01 refuse_01 offerhug_00 pose_02 pose_01 pose_00 walk_00 run_00 sprint_00 turn_10 jump_10 jump_11 jump_20 " +
		"sit_00 sit_01 sit_02 sit_03 sit_04 sit_05 sit_06 crawl_10 pickup_10 crouchdown_10 crouchidle_10 crouchup_10 crouchwalk_10 liedown_02 liedown_05 " +
		"punch_20 punch_21 punch_22 punch_23 kick_20 kick_21 kick_22 kick_23 kick_24 kick_25 forward_20_p forwardroll_10_p getup_20_p guard_20 guard_21 " +
		"damage_20 damage_21 damage_22 damage_23 damage_24 damage_25 down_20_p down_21 down_22 down_23 special_20 special_21 storepower_20";

	/// <summary>
	/// The GameObject constructor adds the object to the engine's list and attaches each listed
	/// type. A RectTransform among them becomes the transform instead of a plain one.
	/// </summary>
	static GameObject make(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		// With false, as in Unity's SetParent, the child keeps its local values, so the
		// localPositions set below are relative to the parent. A null parent leaves a root.
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}

	/// <summary>
	/// The same as make, but hands back the new component rather than its GameObject, for fields
	/// typed as the component.
	/// </summary>
	static T add<T>(string name, Transform parent) where T : Component
	{
		return make(name, parent, typeof(T)).GetComponent<T>();
	}

	static Sprite sprite(string name) { return new Sprite { name = name }; }

	public static void build()
	{
		make("Main", null, typeof(Main));
		make("EventSystem", null, typeof(EventSystem));
		RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.45f);

		// The model: the orbit centre, the skeleton's line renderers and a figure that Start replaces.
		GameObject model = make("Model", null, typeof(ModelController), typeof(SkeletalController));
		ModelController controller = model.GetComponent<ModelController>();
		SkeletalController skeleton = model.GetComponent<SkeletalController>();
		Transform center = make("Center", model.transform).transform;
		center.localPosition = new Vector3(0, 0.936f, 0);
		make("Center_point", center, typeof(CenterController));
		// The four line objects Line1 to Line4 fill slots 0 to 3 of LineRenderer_GO and sit under
		// the LineRenderers object.
		skeleton.lineRenderers = make("LineRenderers", model.transform);
		for (int i = 0; i < 4; i++)
			skeleton.LineRenderer_GO[i] = make("Line" + (i + 1), skeleton.lineRenderers.transform);
		skeleton.mat = new Material("skeleton_mat");
		make("figure", model.transform);
		// Reflection over the public fields: each field of ModelController typed Material gets a
		// Material named after the field. A Material field added later is filled here with no
		// other change.
		foreach (FieldInfo field in typeof(ModelController).GetFields())
			if (field.FieldType == typeof(Material)) field.SetValue(controller, new Material(field.Name));
		for (int i = 0; i < Params.NUM_MODELS; i++)
			controller.clothes_textures[i] = new Texture { name = "clothes" + (i + 1) };

		// The camera rig, away from the model, and the light that turns with light_sphere.
		GameObject rig = make("Camera_null", null);
		rig.transform.localPosition = new Vector3(0, 0.936f, -3);
		Camera camera = add<Camera>("Camera", rig.transform);
		camera.gameObject.tag = "MainCamera";
		camera.fieldOfView = 35;
		camera.backgroundColor = new Color(0.2f, 0.3f, 0.45f);
		// A child of the main camera, so it follows every move and turn of the rig and camera.
		Camera skeletal_camera = add<Camera>("Skeletal_camera", camera.transform);
		skeletal_camera.fieldOfView = 35;
		controller.camera_skeletal = skeletal_camera.gameObject;
		Transform light_sphere = make("light_sphere", null).transform;
		light_sphere.localRotation = Quaternion.Euler(50, -30, 0);
		Light light = add<Light>("Light", null);
		light.color = new Color(1, 0.95f, 0.85f);
		light.shadows = LightShadows.Hard;
		// The light is a root of its own, and only this component links it to light_sphere.
		light.gameObject.AddComponent<LightController>().Light_sphere = light_sphere;

		// The templates that the scripts copy: the eight figures and an animation button.
		GameObject templates = make("Templates", null);
		// Inactive before the first frame, so the first frame skips this root and no template
		// script is woken. GameObject.Find does not see the templates either. A copy made with
		// Instantiate takes the active child as its new root, so it is woken at once while
		// playing.
		templates.SetActive(false);
		for (int m = 1; m <= Params.NUM_MODELS; m++)
		{
			Animation animation = add<Animation>("model" + m, templates.transform);
			string[] clips = CLIPS.Split(' ');
			for (int i = 0; i < clips.Length; i++)
				animation.AddClip(clips[i], 1 + i % 4 * 0.5f);
			add<SkinnedMeshRenderer>("Mesh", make("Body", animation.transform).transform).materials = new Material[4];
			for (int j = 1; j <= 20; j++)
				make("Joint" + j, animation.transform).transform.localPosition = new Vector3((j % 3 - 1) * 0.2f, j * 0.09f, m * 0.01f);
		}
		Transform button = add<Image>("Anim1", templates.transform).transform;
		add<Image>("Image_pose", button);
		add<Text>("Text", button);
		add<Text>("Number_text", button);

		// The options canvas: its menu buttons and four panels.
		Transform canvas = make("Canvas", null).transform;
		OptionsGUI options = add<OptionsGUI>("Options", canvas);
		Transform menu = options.transform;
		options.model_btn = add<Image>("Model_btn", menu);
		options.anim_btn = add<Image>("Anim_btn", menu);
		options.light_btn = add<Image>("Light_btn", menu);
		options.camera_btn = add<Image>("Camera_btn", menu);
		// The silhouettes are held as GameObjects, so they go through make with an Image rather
		// than add.
		options.siluete = make("Siluete", menu, typeof(Image));
		options.siluete2 = make("Siluete2", menu, typeof(Image));

		options.model_options = make("Model_options", menu);
		for (int i = 0; i < Params.NUM_MODELS; i++)
			options.models_backgrounds_btns[i] = make("Model" + (i + 1) + "_btn", options.model_options.transform, typeof(Image));

		options.anim_options = make("Anim_options", menu);
		options.playStop_btn = add<Image>("PlayStop_btn", options.anim_options.transform);
		options.sprite_play = sprite("play");
		// The chained assignment makes pause both the stored sprite and the one the button shows
		// first.
		options.playStop_btn.sprite = options.sprite_pause = sprite("pause");
		// The first clip plays from the start, so the button pauses it first.
		options.anim_enabled = false;
		options.anim_slider = add<Slider>("Anim_slider", options.anim_options.transform);

		options.light_options = make("Light_options", menu);
		Transform lights = options.light_options.transform;
		options.ambient_color = add<Image>("Ambient_color", lights);
		options.Ambient_Text = add<Text>("Ambient_text", lights);
		options.light_color = add<Image>("Light_color", lights);
		options.Light_Text = add<Text>("Light_text", lights);
		options.Light_angle_Text = add<Text>("Light_angle_text", lights);
		options.Shadow_text = add<Text>("Shadow_text", lights);
		options.Shadow_text.text = "Shadows ON";
		options.Rim_text = add<Text>("Rim_text", lights);
		options.Rim_text.text = "Rim ON";
		options.Intensity_btn = add<Image>("Intensity_btn", lights);
		options.sprite_intensity1 = sprite("intensity_low");
		// Intensity starts at the middle of the three sprites.
		options.Intensity_btn.sprite = options.sprite_intensity2 = sprite("intensity_normal");
		options.sprite_intensity3 = sprite("intensity_high");

		options.camera_options = make("Camera_options", menu);
		Transform cameras = options.camera_options.transform;
		options.background_color = add<Image>("Background_color", cameras);
		options.Background_Text = add<Text>("Background_text", cameras);
		options.fov_slider = add<Slider>("FOV_slider", cameras);
		// The starting values are set before onValueChanged is assigned at the end of this block.
		options.fov_slider.value = 0.15f;
		options.height_slider = add<Slider>("Height_slider", cameras);
		options.height_slider.value = 0.5f;
		controller.material_btn = add<Image>("Material_btn", cameras);
		controller.skeletal_btn = add<Image>("Skeletal_btn", cameras);

		options.center = center.gameObject;
		options.main_camera = camera;
		options.skeletal_camera = skeletal_camera;
		options.main_light = light;
		options.model_controller = controller;
		// The slider's new value is dropped: each handler is called with no argument.
		options.anim_slider.onValueChanged = value => options.OnChangeSliderValue();
		options.fov_slider.onValueChanged = value => options.OnChangeFOVSliderValue();
		options.height_slider.onValueChanged = value => options.OnChangeHeightSliderValue();

		// The side buttons and the squares overlay.
		LateralGUI lateral = add<LateralGUI>("Lateral", canvas);
		lateral.Canvas_GUI = options.gameObject;
		lateral.lock_btn = make("Lock_btn", lateral.transform, typeof(Image));
		lateral.photo_btn = make("Photo_btn", lateral.transform, typeof(Image));
		lateral.squares_btn = make("Squares_btn", lateral.transform, typeof(Image));
		lateral.maximize_btn = add<Image>("Maximize_btn", lateral.transform);
		lateral.minimize_sprite = sprite("minimize");
		lateral.maximize_btn.sprite = lateral.maximize_sprite = sprite("maximize");
		lateral.squares_GO = make("Squares", canvas, typeof(Image));
		// The squares overlay starts hidden.
		lateral.squares_GO.SetActive(false);

		// The animation picker.
		AnimationGUI picker = add<AnimationGUI>("Animations", canvas);
		Transform list = picker.transform;
		picker.title = add<Text>("Title", list);
		picker.color1_text = add<Text>("Static_text", list);
		picker.color2_text = add<Text>("Dynamic_text", list);
		picker.color3_text = add<Text>("Down_text", list);
		picker.color4_text = add<Text>("Fight_text", list);
		picker.color1_im = add<Image>("Static_color", list);
		picker.color2_im = add<Image>("Dynamic_color", list);
		picker.color3_im = add<Image>("Down_color", list);
		picker.color4_im = add<Image>("Fight_color", list);
		picker.scroll_panel = make("Scroll", list);
		picker.parent_transform = make("Buttons", picker.scroll_panel.transform).transform;
		picker.model_controller = controller;
		picker.options_GUI = options;

		// The colour picker: a palette of hue across and brightness up, two levels below ColorGUI.
		ColorGUI colors = add<ColorGUI>("Colors", canvas);
		colors.selector_text = add<Text>("Selector_text", colors.transform);
		// RectTransform is passed so that this object's transform is a RectTransform, which the
		// cast two lines down relies on.
		GameObject palette = make("Palette", make("Frame", colors.transform).transform, typeof(RectTransform), typeof(Image), typeof(ColorPicker));
		// Half of the default 1334 by 750 screen, so the palette is centred on it. Its rect is a
		// 256 pixel square around that point.
		palette.transform.localPosition = new Vector3(667, 375, 0);
		((RectTransform)palette.transform).rect = new Rect(-128, -128, 256, 256);
		ColorPicker color_picker = palette.GetComponent<ColorPicker>();
		color_picker.tex = new Texture2D(64, 64);
		for (int x = 0; x < 64; x++)
			for (int y = 0; y < 64; y++)
				color_picker.tex.SetPixel(x, y, hue(x / 64f, (y + 1) / 64f));
		color_picker.color_selected = add<Image>("Color_selected", colors.transform);
		color_picker.options_GUI = options;

		// The save notification, which pulses when shown, the mission panel, the light-rotation
		// control and the black cover.
		NotificationGUI notification = add<NotificationGUI>("Notification", canvas);
		notification.message_text = add<Text>("Message_text", notification.transform);
		notification.ok_text = add<Text>("Ok_text", notification.transform);
		scaleAnimation pulse = notification.gameObject.AddComponent<scaleAnimation>();
		pulse.iniScaleVector = Vector3.one;
		pulse.scaleVector = new Vector3(1.1f, 1.1f, 1.1f);
		pulse.time = 0.15f;
		pulse.init_on_enable = true;
		lateral.Notification_GUI = notification;
		make("Mission", canvas, typeof(MissionGUI));
		// The light-rotation control hangs off the canvas, not the options menu, though OptionsGUI
		// holds it.
		options.light_rotation = make("Light_rotation", canvas, typeof(Image), typeof(LightRotationBtn));
		options.black_fade = add<Image>("Black_fade", canvas);
		// The cover starts fully opaque black: alpha 1.
		options.black_fade.color = new Color(0, 0, 0, 1);
	}

	// Full saturation: the hue from 0 to 1, at that brightness.
	static Color hue(float h, float brightness)
	{
		// Each channel n is brightness times (1 - clamp(min(k, 4 - k), 0, 1)), with k = (n + 6h)
		// mod 6, which gives the hexagonal hue wheel. For h = 0 and brightness 1, n = 5 gives k =
		// 5, min(5, -1) = -1 clamps to 0, and red is 1. n = 3 gives k = 3, min(3, 1) = 1, and
		// green is 0. n = 1 gives k = 1, and blue is 0. The result is pure red.
		Func<int, float> part = n =>
		{
			float k = (n + h * 6) % 6;
			return brightness * (1 - Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1)));
		};
		// Red, green and blue take the offsets 5, 3 and 1.
		return new Color(part(5), part(3), part(1));
	}
}
