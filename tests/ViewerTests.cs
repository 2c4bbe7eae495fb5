/*
 * Drives the whole viewer from text commands and checks the scene it leaves behind. The
 * constructor points Console at a StringWriter before building the Player, so lines printed during
 * start-up, such as the analytics ones, can be searched later. Each Fact sends commands like wait,
 * key, drag, pinch, call, slide and click through run, then inspects state through GameObject
 * paths and component lookups. The helper properties query the scene again on every read, so each
 * one reflects the latest command. Tests share static engine state, which is why they must not
 * overlap.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One engine, one scene: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the viewer in the player's scene and drives it with the player's input lines.
public class ViewerTests
{
	/// <summary>
	/// Collects all console output from this test's start on; tests search it for the analytics
	/// lines the viewer prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Player player;

	public ViewerTests()
	{
		// This must come before the Player is built, or the start-up lines, such as the Ini app
		// screen, would go to the old writer.
		Console.SetOut(output);
		player = new Player();
	}

	/// <summary>
	/// Commands run in the given order, so each one sees the state the earlier ones left.
	/// </summary>
	void run(params string[] lines) { foreach (string line in lines) player.run(line); }
	/// <summary>
	/// Looks the component up by its type's simple name and casts the result; a component of
	/// another type under that name would throw InvalidCastException.
	/// </summary>
	static T get<T>() where T : Component { return (T)Player.component(typeof(T).Name); }
	/// <summary>
	/// Throughout the tests, a null result means the object is hidden or its panel is closed.
	/// </summary>
	static GameObject find(string path) { return GameObject.Find(path); }
	/// <summary>
	/// Orbiting turns this rig, so its Euler y angle is the orbit angle the tests compare with 0.
	/// </summary>
	static Transform rig { get { return find("/Camera_null").transform; } }
	/// <summary>
	/// Before any zoom this is 3, as the drag and lock tests expect.
	/// </summary>
	static float distance { get { return Vector3.Distance(rig.position, find("/Model/Center").transform.position); } }
	/// <summary>
	/// The model root's third child is the figure in use; its name shows which model is loaded, for
	/// example model1 at start and model4 after selectModel 3.
	/// </summary>
	static Transform figure { get { return find("/Model").transform.GetChild(2); } }
	static Animation clips { get { return figure.GetComponent<Animation>(); } }
	/// <summary>
	/// Material names in slot order on the figure's first grandchild. The order differs between
	/// models, which is why the rim tests compare whole arrays.
	/// </summary>
	static string[] materials { get { return figure.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().materials.Select(m => m.name).ToArray(); } }
	static Color color(string path) { return find(path).GetComponent<Image>().color; }
	static string text(string path) { return find(path).GetComponent<Text>().text; }
	/// <summary>
	/// Goes through Color32 (each byte divided by 255), so the result equals colours the viewer
	/// builds the same way. Alpha is 255 unless given.
	/// </summary>
	static Color rgb(byte r, byte g, byte b, byte a = 255) { return new Color32(r, g, b, a); }

	[Fact]
	public void Start_opensTheViewerOnModel1WithItsPanelsClosed()
	{
		// Everything up to the wait holds as soon as the Player exists, before any command runs.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(Activity.State.OPENED, TemplatesActivity.getInstance().state);
		Assert.Equal(Activity.State.OPENED, Visor3DActivity.getInstance().state);
		Assert.Contains("Analytics screen: Ini app", output.ToString());
		Assert.Equal("model1", figure.name);
		// A time above zero shows idle_10 has been playing since start-up.
		Assert.True(clips["idle_10"].time > 0);
		Assert.Equal(new[] { "clothes_mat", "hair_mat", "face_mat", "clothes_mat" }, materials);
		Assert.Equal("clothes1", get<ModelController>().clothes_mat.mainTexture.name);
		foreach (string hidden in new[] { "Model/LineRenderers", "Camera_null/Camera/Skeletal_camera", "Canvas/Options/Model_options", "Canvas/Options/Anim_options",
			"Canvas/Options/Light_options", "Canvas/Options/Camera_options", "Canvas/Animations", "Canvas/Colors", "Canvas/Notification", "Canvas/Mission" })
			Assert.Null(find(hidden));
		// A grey of 90, 90, 90 marks an option button while no panel is open. Once one opens, its
		// button turns 74, 115, 150 and the others 50, 50, 50.
		foreach (string button in new[] { "Model_btn", "Anim_btn", "Light_btn", "Camera_btn" })
			Assert.Equal(rgb(90, 90, 90), color("Canvas/Options/" + button));
		Assert.NotNull(find("Canvas/Black_fade"));
		// The black fade is gone within 1.5 s of game time. The swatches and labels below are
		// checked after it.
		run("wait 1.5");
		Assert.Null(find("Canvas/Black_fade"));
		Assert.Equal(RenderSettings.ambientLight, get<OptionsGUI>().ambient_color.color);
		Assert.Equal(get<Light>().color, get<OptionsGUI>().light_color.color);
		Assert.Equal("Ambient color", get<OptionsGUI>().Ambient_Text.text);
		Assert.Equal("Light angle", get<OptionsGUI>().Light_angle_Text.text);
	}

	[Fact]
	public void BackKey_quits()
	{
		// On Android the back button arrives as the escape key.
		run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Drag_orbitsTheCameraAtItsDistance_butNotFromAControl()
	{
		// The third argument names the control where the drag began, and such a drag leaves the
		// rig alone. In Assert.Equal on floats, the last argument is the number of decimal places.
		run("drag 120 0 Canvas/Options/Model_btn");
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
		run("drag 120 0");
		// A 120-pixel horizontal drag turns the rig by between 90 and 180 degrees, and the orbit
		// keeps the distance of 3.
		Assert.InRange(rig.rotation.eulerAngles.y, 90, 180);
		Assert.Equal(3, distance, 2);
	}

	[Fact]
	public void Pinch_zoomsInAndOut()
	{
		// A positive pinch brings the camera in, below 2.9. A negative one moves it back out by
		// more than 0.1.
		run("pinch 100");
		float closer = distance;
		Assert.True(closer < 2.9f);
		run("pinch -100");
		Assert.True(distance > closer + 0.1f);
	}

	[Fact]
	public void Lock_stopsOrbitAndZoomUntilPressedAgain()
	{
		// While locked, neither the drag nor the pinch moves the rig, and the lock button turns
		// blue, 78, 131, 176. A second Lock unlocks it.
		run("call LateralGUI.Lock", "drag 120 0", "pinch 100");
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
		Assert.Equal(3, distance, 3);
		Assert.Equal(rgb(78, 131, 176), color("Canvas/Lateral/Lock_btn"));
		run("call LateralGUI.Lock", "drag 120 0");
		Assert.True(rig.rotation.eulerAngles.y > 90);
	}

	[Fact]
	public void OpeningAnOptionPanel_blocksOrbitForHalfASecond()
	{
		// The first drag after a panel opens falls inside the block and does nothing. The next one
		// turns the rig again.
		run("call OptionsGUI.showOption 1", "drag 120 0");
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
		run("drag 120 0");
		Assert.True(rig.rotation.eulerAngles.y > 90);
	}

	[Fact]
	public void BlockingALockedView_leavesItLocked()
	{
		// Waiting out the half-second block after opening a panel must not lift the lock that was
		// set before it.
		run("call LateralGUI.Lock", "call OptionsGUI.showOption 1", "wait 1", "drag 120 0");
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void Maximize_andSquares_toggleWhatTheyCover()
	{
		// Maximize hides the option bar and the lateral buttons and swaps its own sprite to
		// minimize. A second press brings them all back.
		run("call LateralGUI.maximize");
		Assert.Null(find("Canvas/Options"));
		Assert.Null(find("Canvas/Lateral/Lock_btn"));
		Assert.Equal("minimize", get<LateralGUI>().maximize_btn.sprite.name);
		run("call LateralGUI.maximize");
		Assert.NotNull(find("Canvas/Options"));
		Assert.NotNull(find("Canvas/Lateral/Squares_btn"));
		Assert.Equal("maximize", get<LateralGUI>().maximize_btn.sprite.name);
		run("call LateralGUI.Squares");
		Assert.NotNull(find("Canvas/Squares"));
		run("call LateralGUI.Squares");
		Assert.Null(find("Canvas/Squares"));
	}

	[Fact]
	public void TakePhoto_savesOneShotWithTheUiHidden_thenNotifies()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// Two presses in a row still give one shot. At 0.8 s the UI is still hidden for the
		// capture.
		run("call LateralGUI.takePhoto", "call LateralGUI.takePhoto", "wait 0.8");
		Assert.Null(find("Canvas/Options"));
		Assert.Null(find("Canvas/Lateral/Maximize_btn"));
		run("wait 1");
		Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Anime Pose 3D"), "Pose_*.png"));
		Assert.Equal("The pose was saved to your gallery.", text("Canvas/Notification/Message_text"));
		Assert.Equal("OK", text("Canvas/Notification/Ok_text"));
		Assert.NotNull(find("Canvas/Options"));
		Assert.NotNull(find("Canvas/Lateral/Maximize_btn"));
	}

	[Fact]
	public void ShowOption_opensOnePanel_andTheSameOptionClosesIt()
	{
		// Opening option 2 closes option 1's panel, so only one panel is open at a time.
		run("call OptionsGUI.showOption 1", "call OptionsGUI.showOption 2");
		Assert.Null(find("Canvas/Options/Model_options"));
		Assert.NotNull(find("Canvas/Options/Anim_options"));
		Assert.Equal(rgb(74, 115, 150), color("Canvas/Options/Anim_btn"));
		Assert.Equal(rgb(50, 50, 50), color("Canvas/Options/Model_btn"));
		// The same option again closes its panel, and a third press opens it anew.
		run("call OptionsGUI.showOption 2");
		Assert.Null(find("Canvas/Options/Anim_options"));
		Assert.Equal(rgb(90, 90, 90), color("Canvas/Options/Anim_btn"));
		run("call OptionsGUI.showOption 2");
		Assert.NotNull(find("Canvas/Options/Anim_options"));
	}

	[Fact]
	public void LightAndCameraOptions_showTheirExtras()
	{
		// Option 3 shows the light rotation control and sets the visor's light-rotation flag.
		// Option 4 clears both.
		run("call OptionsGUI.showOption 3");
		Assert.NotNull(find("Canvas/Light_rotation"));
		Assert.True(Visor3DActivity.getInstance().b_light_rotation);
		// The background is changed directly here to show that opening option 4 copies the
		// camera's current background into its swatch.
		get<Camera>().backgroundColor = rgb(10, 20, 30);
		run("call OptionsGUI.showOption 4");
		Assert.Null(find("Canvas/Light_rotation"));
		Assert.False(Visor3DActivity.getInstance().b_light_rotation);
		Assert.NotNull(find("Canvas/Options/Siluete2"));
		Assert.Equal(rgb(10, 20, 30), get<OptionsGUI>().background_color.color);
	}

	[Fact]
	public void SelectModel_putsThatModelInPlace_andTheSkeletonFollowsIt()
	{
		// The index is zero-based: 3 loads model4, logs select_model_3 and starts a black fade.
		run("call OptionsGUI.selectModel 3");
		Assert.Contains("Analytics event: Select Model, select_model_3", output.ToString());
		Assert.NotNull(find("Canvas/Black_fade"));
		// The root still has three children, so the new figure takes the old one's place at index
		// 2.
		Assert.Equal(3, find("/Model").transform.childCount);
		Assert.Equal("model4", figure.name);
		Assert.Equal(new[] { "face_mat", "clothes_mat", "clothes_mat", "hair_mat" }, materials);
		Assert.Equal("clothes4", get<ModelController>().clothes_mat.mainTexture.name);
		Assert.True(clips.isPlaying);
		// The chosen model's button gets 1, 88, 111 at alpha 170, and the others 0, 202, 255 at
		// alpha 1.
		Assert.Equal(rgb(1, 88, 111, 170), get<OptionsGUI>().models_backgrounds_btns[3].GetComponent<Image>().color);
		Assert.Equal(rgb(0, 202, 255, 1), get<OptionsGUI>().models_backgrounds_btns[0].GetComponent<Image>().color);
		run("call ModelController.showSkeletal");
		Assert.NotNull(find("Model/LineRenderers"));
		Assert.NotNull(find("Camera_null/Camera/Skeletal_camera"));
		LineRenderer line = find("Model/LineRenderers/Line1").GetComponent<LineRenderer>();
		// The skeleton's lines sit on the figure's bones: Line1's point 0 is on child 1 and its
		// point 3 on child 20.
		Assert.Equal(figure.GetChild(1).position, line.GetPosition(0));
		Assert.Equal(figure.GetChild(20).position, line.GetPosition(3));
		// By 1.5 s the fade is over, and a second showSkeletal hides the lines again.
		run("wait 1.5", "call ModelController.showSkeletal");
		Assert.Null(find("Canvas/Black_fade"));
		Assert.Null(find("Model/LineRenderers"));
	}

	[Fact]
	public void AnimationPicker_holds70Buttons_andLoadsTheChosenClip()
	{
		run("call AnimationGUI.show");
		Transform buttons = find("Canvas/Animations/Scroll/Buttons").transform;
		Assert.Equal(70, buttons.childCount);
		Assert.Equal("WALK", text("Canvas/Animations/Scroll/Buttons/Anim21/Text"));
		Assert.Equal("21", text("Canvas/Animations/Scroll/Buttons/Anim21/Number_text"));
		// The category bands' edges: static to 20, dynamic to 27, down to 42, fight after.
		foreach (var (number, band) in new[] { (20, rgb(65, 101, 131)), (21, rgb(206, 193, 93)), (27, rgb(206, 193, 93)),
			(28, rgb(32, 110, 78)), (42, rgb(32, 110, 78)), (43, rgb(206, 123, 93)) })
			Assert.Equal(band, color("Canvas/Animations/Scroll/Buttons/Anim" + number));
		Assert.Equal("STATIC", text("Canvas/Animations/Static_text"));
		// Button Anim21 loads walk_00, closes the picker and logs select_animation_20, one less
		// than the button's number.
		run("call AnimationGUI.loadAnimation Anim21");
		Assert.True(clips["walk_00"].time > 0);
		Assert.Null(find("Canvas/Animations"));
		Assert.Contains("Analytics event: Select Animation, select_animation_20", output.ToString());
	}

	[Fact]
	public void LoadAnimation_mapsTheButtonNumberToItsClip()
	{
		// Anim1, the first button, maps to idle_10, whose time is still small just after loading.
		// Anim70, the last button, maps to storepower_20.
		run("call AnimationGUI.loadAnimation Anim1");
		Assert.True(clips["idle_10"].time is > 0 and < 0.3f);
		run("call AnimationGUI.loadAnimation Anim70");
		Assert.True(clips["storepower_20"].time > 0);
	}

	[Fact]
	public void PlayStop_pausesAndResumes_andTheSliderScrubsOnlyWhilePaused()
	{
		// Pausing from the animation panel stops the clip and shows the play sprite. While paused,
		// the slider at 0.5 moves the pose to half the clip.
		run("call OptionsGUI.showOption 2", "call OptionsGUI.playStopAnimation");
		Assert.False(clips.isPlaying);
		Assert.Equal("play", get<OptionsGUI>().playStop_btn.sprite.name);
		run("slide Canvas/Options/Anim_options/Anim_slider 0.5");
		Assert.Equal(0.5f, get<ModelController>().getAnimPos(), 1);
		// After 0.3 s of playing again, the slider follows the playing position to within 0.05.
		run("call OptionsGUI.playStopAnimation", "wait 0.3");
		Assert.True(clips.isPlaying);
		Assert.Equal(get<ModelController>().getAnimPos(), get<OptionsGUI>().anim_slider.value, 0.05);
	}

	[Fact]
	public void GetAnimPos_isTheFractionOfTheClip_playingOrPaused()
	{
		ModelController controller = get<ModelController>();
		clips["idle_10"].time = 2.75f;
		Assert.Equal(0.75f, controller.getAnimPos(), 3);
		controller.PauseAnimation();
		Assert.Equal(0, clips["idle_10"].time);
		Assert.Equal(0.75f, controller.getAnimPos(), 3);
	}

	[Fact]
	public void FovAndHeightSliders_setTheCamerasAndTheOrbitCentre()
	{
		// FOV at 0.5 gives 70 degrees on both the main and the skeletal camera. Height at 1 puts
		// the centre's local y at 1.872.
		run("call OptionsGUI.showOption 4", "slide Canvas/Options/Camera_options/FOV_slider 0.5", "slide Canvas/Options/Camera_options/Height_slider 1");
		Assert.Equal(70, find("Camera_null/Camera").GetComponent<Camera>().fieldOfView, 3);
		Assert.Equal(70, get<OptionsGUI>().skeletal_camera.fieldOfView, 3);
		Assert.Equal(1.872f, find("/Model/Center").transform.localPosition.y, 3);
	}

	[Fact]
	public void ZoomLimits_scaleWithTheFieldOfView()
	{
		// Repeated pinches stop at the near limit of 0.3. With the field of view at 70, the near
		// limit is 0.15, and zooming out stops at 4.
		run("pinch 2000", "pinch 2000", "pinch 2000");
		Assert.Equal(0.3f, distance, 2);
		run("call OptionsGUI.showOption 4", "slide Canvas/Options/Camera_options/FOV_slider 0.5", "pinch 2000", "pinch 2000");
		Assert.Equal(0.15f, distance, 2);
		run("pinch -2000", "pinch -2000", "pinch -2000");
		Assert.Equal(4, distance, 1);
	}

	[Fact]
	public void ShadowsRimAndIntensity_toggleTheLightAndTheMaterials()
	{
		// The first press turns shadows off (None), and the second brings them back as Hard.
		run("call OptionsGUI.enableShadow");
		Assert.Equal(LightShadows.None, get<Light>().shadows);
		Assert.Equal("Shadows OFF", get<OptionsGUI>().Shadow_text.text);
		run("call OptionsGUI.enableShadow");
		Assert.Equal(LightShadows.Hard, get<Light>().shadows);
		Assert.Equal("Shadows ON", get<OptionsGUI>().Shadow_text.text);
		// Rim off swaps each material for its _no_rim twin in the same slot.
		run("call OptionsGUI.enableRim");
		Assert.Equal(new[] { "clothes_mat_no_rim", "hair_mat_no_rim", "face_mat_no_rim", "clothes_mat_no_rim" }, materials);
		Assert.Equal("Rim OFF", get<OptionsGUI>().Rim_text.text);
		run("call OptionsGUI.enableRim");
		Assert.Equal("Rim ON", get<OptionsGUI>().Rim_text.text);
		Assert.Equal(new[] { "clothes_mat", "hair_mat", "face_mat", "clothes_mat" }, materials);
	}

	[Fact]
	public void RimOff_keepsEachModelsSlotOrder()
	{
		// All eight models, indices 0 to 7: in each, the rim-off list must be the model's own list
		// with _mat replaced by _mat_no_rim.
		for (int model = 0; model < 8; model++)
		{
			run("call OptionsGUI.selectModel " + model);
			string[] rim = materials;
			run("call OptionsGUI.enableRim");
			Assert.Equal(rim.Select(m => m.Replace("_mat", "_mat_no_rim")), materials);
			// Rim goes back on, so the next model starts from its rim materials.
			run("call OptionsGUI.enableRim");
		}
	}

	[Fact]
	public void ChangeItensity_cyclesHighLowNormal()
	{
		// Each press steps the intensity to high 1.5, then low 0.5, then back to normal 1.0, with
		// a matching sprite.
		foreach (var (intensity, sprite) in new[] { (1.5f, "intensity_high"), (0.5f, "intensity_low"), (1.0f, "intensity_normal") })
		{
			run("call OptionsGUI.changeItensity");
			Assert.Equal(intensity, get<Light>().intensity);
			Assert.Equal(sprite, get<OptionsGUI>().Intensity_btn.sprite.name);
		}
	}

	[Fact]
	public void ColorPicker_setsAmbientLightOrBackground_fromThePaletteUnderTheClick()
	{
		// The palette texture is read directly, so each expected colour comes from the pixel the
		// picker should sample.
		Texture2D palette = get<ColorPicker>().tex;
		run("call ColorGUI.showGUI 1");
		Assert.Equal("Ambient color", text("Canvas/Colors/Selector_text"));
		Assert.Equal(RenderSettings.ambientLight, color("Canvas/Colors/Color_selected"));
		// The three clicks, at 603,311, 667,375 and 731,439, land on texels 16, 32 and 48 on both
		// axes. That fits 4 screen pixels per texel: (731 - 603) / 4 = 32 = 48 - 16.
		run("click Canvas/Colors/Frame/Palette 731 439");
		// The expected colour is rounded to byte steps through Color32 before the comparison.
		Assert.Equal((Color)(Color32)palette.GetPixel(48, 48), RenderSettings.ambientLight);
		Assert.Equal(RenderSettings.ambientLight, get<OptionsGUI>().ambient_color.color);
		Assert.Null(find("Canvas/Colors"));
		// showGUI takes 0 for the light colour, 1 for the ambient light and 2 for the background.
		run("call ColorGUI.showGUI 0");
		Assert.Equal("Light color", text("Canvas/Colors/Selector_text"));
		Assert.Equal(get<Light>().color, color("Canvas/Colors/Color_selected"));
		run("click Canvas/Colors/Frame/Palette 603 311");
		Assert.Equal((Color)(Color32)palette.GetPixel(16, 16), get<Light>().color);
		run("call ColorGUI.showGUI 2");
		Assert.Equal("Background color", text("Canvas/Colors/Selector_text"));
		run("click Canvas/Colors/Frame/Palette 667 375");
		Assert.Equal((Color)(Color32)palette.GetPixel(32, 32), get<Camera>().backgroundColor);
		Assert.Equal(get<Camera>().backgroundColor, get<OptionsGUI>().background_color.color);
	}

	[Fact]
	public void DragWithTheLightPanelOpen_turnsTheLight_notTheCamera()
	{
		Quaternion before = find("/light_sphere").transform.rotation;
		// With the light panel open and its half-second block waited out, a drag turns
		// light_sphere, the Light copies its rotation, and the rig stays still.
		run("call OptionsGUI.showOption 3", "wait 0.5", "drag 100 0");
		Quaternion after = find("/light_sphere").transform.rotation;
		Assert.NotEqual(before.eulerAngles.y, after.eulerAngles.y, 1);
		Assert.Equal(after, get<Light>().transform.rotation);
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
		// Closing the panel hands drags back to the camera: the light keeps its rotation and the
		// rig turns.
		run("call OptionsGUI.showOption 3", "drag 100 0");
		Assert.Equal(after, find("/light_sphere").transform.rotation);
		Assert.NotEqual(0, rig.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ChangeMat_cyclesFourShadings_keepingTheRimSetting()
	{
		// Rim is off first, so each shading shows its no-rim form. Only the fourth press, back on
		// the model's own clothes material, turns the material button blue.
		run("call OptionsGUI.enableRim");
		foreach (string shading in new[] { "basic_mat_norim", "white_mat_norim", "line_mat_norim", "clothes_mat_no_rim" })
		{
			run("call ModelController.changeMat");
			Assert.Equal(shading, materials[0]);
			Assert.Equal(shading.StartsWith("clothes") ? rgb(74, 115, 150) : rgb(90, 90, 90), get<ModelController>().material_btn.color);
		}
		// With rim back on, the next shading is basic_mat, without the suffix.
		run("call OptionsGUI.enableRim", "call ModelController.changeMat");
		Assert.Equal("basic_mat", materials[0]);
	}

	[Fact]
	public void ResetCamera_putsTheRigAtItsOrigin()
	{
		// Reset puts the rig at its local origin with no yaw and sets desiredDistance to 0.936.
		run("drag 120 0", "call Visor3DActivity.resetCamera");
		Assert.Equal(Vector3.zero, rig.localPosition);
		Assert.Equal(0, rig.rotation.eulerAngles.y, 3);
		Assert.Equal(0.936f, Visor3DActivity.getInstance().desiredDistance, 3);
		// A vertical drag tilts the rig. After reset, a tiny 2-pixel drag must show no tilt, so
		// the earlier tilt does not come back with the next drag.
		run("drag 0 40", "call Visor3DActivity.resetCamera", "drag 2 0");
		Assert.Equal(0, rig.rotation.eulerAngles.x, 1);
	}

	[Fact]
	public void VisorActivity_refusesToOpenOrCloseTwice()
	{
		// On an activity that is already open, init returns false. finish returns true once and
		// then false, after which init succeeds again.
		Visor3DActivity visor = Visor3DActivity.getInstance();
		Assert.False(visor.init());
		Assert.True(visor.finish());
		Assert.False(visor.finish());
		Assert.True(visor.init());
	}

	[Fact]
	public void SceneHelpers_followTheCentre_pulseTheNotification_andSnapshotTransforms()
	{
		// The snapshot is taken before the camera changes; its values below show it did not follow
		// the later slide and drag.
		TransformData snapshot = find("Camera_null/Camera").transform.Clone();
		run("call OptionsGUI.showOption 4", "slide Canvas/Options/Camera_options/Height_slider 1", "drag 120 0");
		// Center_point follows the raised centre: 1.872 × 0.3 = 0.5616 in world y.
		Assert.Equal(1.872f * 0.3f, find("/Model/Center/Center_point").transform.position.y, 3);
		Assert.Equal(new Vector3(0, 0.936f, -3), snapshot.position);
		Assert.Equal(Vector3.zero, snapshot.localPosition);
		Assert.Equal(Quaternion.identity, snapshot.rotation);
		Assert.Equal(rig, snapshot.parent);
		// The notification pulses: 0.1 s after show it is wider than 1, and by 0.6 s it has
		// settled at exactly one.
		get<NotificationGUI>().show();
		player.wait(0.1f);
		Assert.True(find("Canvas/Notification").transform.localScale.x > 1);
		player.wait(0.5f);
		Assert.Equal(Vector3.one, find("Canvas/Notification").transform.localScale);
	}
}
