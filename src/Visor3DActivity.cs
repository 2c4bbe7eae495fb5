/*
 * Lazily created singleton that orbits a camera rig around the model's center from touch drags and
 * pinches, or rotates a light sphere instead while light mode is on. getInstance builds the object
 * on first use and registers it with ActivityManager. LateUpdate adds drag deltas to yaw and
 * pitch, eases the camera rotation toward the target, turns pinch spread into a zoom amount, then
 * clamps and eases the distance before placing the rig behind the target. The flags b_active_zoom
 * and b_active_rot gate all of this; the enable, disable and block methods set them, and
 * block_wait holds any pending timed re-enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Visor3DActivity : Activity
{
    protected static Visor3DActivity _instance = null;

    public static Visor3DActivity getInstance()
    {
        if (_instance == null)
        {
            // On the first call a new GameObject is created and registered, moved into the
            // activities group and added to the exception list.
            _instance = (new GameObject("Visor3D").AddComponent<Visor3DActivity>());

            ActivityManager.getInstance().register(_instance);
            moveToActivitiesGroup(_instance);

            ActivityManager.getInstance().addActivityToExceptionList(_instance);
        }
        return _instance;
    }

    public override bool init()
    {
        // Returns false without changing state if the activity is already open.
        if (_state == State.OPENED) { return false; }

        setState = State.OPENED;

        return true;
    }

    public override bool finish()
    {
        // Returns false if the activity is already closed or closing.
        if (_state == State.CLOSED || _state == State.CLOSING) { return false; }

        setState = State.CLOSED;

        return true;
    }

    public bool b_active_zoom = true;
    public bool b_active_rot = false;

    public GameObject cam;

    public GameObject light_sphere;

    public Transform target;
    public Transform target2;
    float xDeg = 0.0f;
    float yDeg = 0.0f;

    float distance = 3.0f;
    float maxDistance = 8;
    float minDistance = 0.3f;
    int zoomRate = 60;
    /// <summary>
    /// Lerp factors use deltaTime·10, so at 60 fps about a sixth of the remaining gap is closed
    /// each frame.
    /// </summary>
    float dampening = 10.0f;

    float currentDistance;
    public float desiredDistance;

    Quaternion currentRotation;
    Quaternion desiredRotation;
    Quaternion earthRotation;
    Quaternion rotation;

    Vector3 position;

    LightRotationBtn LightRotation_Btn;
    public bool b_light_rotation = false;

    public bool b_first_touch = true;

    private float ini_touch_x = 0.0f;
    private float ini_touch_y = 0.0f;

    private float this_touch_x = 0.0f;
    private float this_touch_y = 0.0f;

    private float distance_prev = 0.0f;

    private float zoom_value = 0.0f;

    public Camera main_camera;
    public Camera camera_light_rotation;

    private bool b_mouse_down = false;
    private float ini_mouse_down = 0.0f;

    /// <summary>
    /// LateUpdate sets this to 1.5 before each use.
    /// </summary>
    private float peso = 80000;
    /// <summary>
    /// Sets the pinch scale 0.002·2000/Screen.width; for example, at width 1000 each pixel of
    /// spread is worth 0.004.
    /// </summary>
    private float p_screen = 2000;

    private int touch_id = 0;

    private Coroutine block_wait = null;

    public void enableZoom(bool is_active)
    {
        b_active_zoom = is_active;
    }

    public void enableRot(bool is_active)
    {
        b_active_rot = is_active;
    }

    public void disableAllInteractions()
    {
        // A lock, or a new block, cancels a running block's wait, so it cannot re-enable the view
        // early.
        if (block_wait != null)
            StopCoroutine(block_wait);
        block_wait = null;

        enableZoom(false);
        enableRot(false);
    }

    public void enableAllInteractions()
    {

        enableZoom(true);
        enableRot(true);
    }

    public void resetCamera()
    {
        // Clears the zoom, zeroes the rig's local pose and re-reads distance and angles through
        // Init.
        zoom_value = 0f;
        if(cam != null)
        {
            cam.transform.localPosition = new Vector3(0, 0, 0);
            cam.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        
        Init();

        desiredDistance = distance;
    }

    /// <summary>
    /// Wraps by 360 only once; for example, 400 gives 40 and −370 gives −10, but 800 gives 440.
    /// </summary>
    static float limitAngle(float angle)
    {

        if (angle < -360F)
        {
            angle += 360F;
        }
        if (angle > 360F)
        {
            angle -= 360F;
        }
        return angle;
    }

    void Init()
    {
        // Scene lookups run only when no target is assigned; target2 is the target's first child.
        if (!target)
        {
            target = GameObject.Find("/Model/Center").transform;
            target2 = target.GetChild(0);
            light_sphere = GameObject.Find("/light_sphere");
        }
        // initial distance
        distance = Vector3.Distance(cam.transform.position, target.position);
        currentDistance = distance;
        desiredDistance = distance;

        //be sure to grab the current rotations as starting points.
        position = cam.transform.position;
        rotation = cam.transform.rotation;
        currentRotation = cam.transform.rotation;
        desiredRotation = cam.transform.rotation;

        // Yaw and pitch are read back, signed, as Quaternion.Euler(-yDeg, xDeg, 0) takes them, so
        // the next drag turns on from where the camera is.
        xDeg = rotation.eulerAngles.y;
        yDeg = -rotation.eulerAngles.x;
        
    }

    void Awake()
    {
        cam = GameObject.Find("/Camera_null");
        main_camera = cam.transform.GetChild(0).GetComponent<Camera>();
        camera_light_rotation = Camera.main;
        // Each of these absolute scene paths must exist when the object awakes.
        LightRotation_Btn = GameObject.Find("/Canvas/Light_rotation").GetComponent<LightRotationBtn>();
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    bool checkTouchConditions()
    {
        if (Input.touchCount != 0)
        {
            // Only the first touch is tested, and it counts only when it is not over a UI element.
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
               return true;
        }
        return false;
    }

    public void blockInteractions(float _time)
    {
        // A running block is restarted; otherwise nothing is scheduled when both interactions are
        // already off, so the coroutine cannot re-enable a locked view.
        if (b_active_zoom || b_active_rot || block_wait != null)
            block_wait = StartCoroutine(blockInteractionsWait(_time));

    }

    /// <summary>
    /// Disables input at once, re-enables it after the delay and clears the handle so a new block
    /// can be scheduled.
    /// </summary>
    IEnumerator blockInteractionsWait(float _time)
    {

        // Disable all interactions
        disableAllInteractions();

        // Wait _time
        yield return new WaitForSeconds(_time);

        // Enable all interactions
        enableAllInteractions();
        block_wait = null;
    }

	void LateUpdate()
	{
		// Without an eligible touch (and outside light mode), the next drag's first delta is
		// discarded.
		if(!checkTouchConditions() && !b_light_rotation)
            b_first_touch = true;

		// Rotation is re-enabled on press only while zoom is allowed, and switched off when no
		// touches remain, so turning zoom off also keeps rotation off.
		if(Input.GetMouseButtonDown(0))
		{
			if(b_active_zoom)
				enableRot(true);
		}

		if(Input.touchCount == 0)
		{
			if(b_active_zoom)
				enableRot(false);
		}
		
        if (state == State.OPENED)
        {
            // Zero or two fingers reset the first-touch flag, so returning to one finger does not
            // jump the view.
            if(Input.touchCount == 0 || Input.touchCount == 2)
            {
                b_first_touch = true;
                ini_touch_x = 0.0f;
            }
 
			// Sliding finger
			if(Input.touchCount <= 1)
			{
				// With at most one finger, the pinch state is cleared so a new pinch starts from
				// zero.
				zoom_value = 0.0f;
				distance_prev = 0.0f;
			}
			if(Input.touchCount == 1 || Input.GetMouseButton(0))
			{
				if(condition == TouchType.SLIDE && b_active_rot)
				{
					var finger = Input.GetTouch(0);  

                    this_touch_x = finger.deltaPosition.x;
                    this_touch_y = finger.deltaPosition.y;

                    if (b_first_touch)
                    {
                        this_touch_x = 0.0f;
                        this_touch_y = 0.0f;
                        b_first_touch = false;
                    }

                    // Screen.width/Screen.width cancels out, so each pixel of drag adds 1.5°; for
                    // example, a 10 px horizontal delta adds 15 to xDeg.
                    peso = 1.5f;

                    xDeg += this_touch_x * peso * Screen.width / Screen.width;
                    yDeg += this_touch_y * peso * Screen.width / Screen.width;
					if(checkTouchConditions() && !b_light_rotation)
                    	desiredRotation = Quaternion.Euler(-yDeg, xDeg, 0);
				}
			}

			if(checkTouchConditions() && !b_light_rotation)
			{
            	currentRotation = cam.transform.rotation;
           	 	// Moves a fraction deltaTime·dampening of the way from the current to the desired
           	 	// rotation.
           	 	rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * dampening);
			}
            if(b_light_rotation)
            {
                // In light mode the same accumulated angles drive the sphere with both signs
                // flipped, while the camera's target rotation is left unchanged.
                light_sphere.transform.rotation = Quaternion.Euler(yDeg, -xDeg, 0);
            }
			if(checkTouchConditions())
            	cam.transform.rotation = rotation;

			
			if(checkTouchConditions() && !b_light_rotation)
			{
				// Pinch/Zoom action with 2 fingers
				if(Input.touchCount == 2 && condition == TouchType.SLIDE && b_active_zoom)
				{
					var touchZero = Input.GetTouch(0);
					var touchOne = Input.GetTouch(1);

					float pinch_amount = 0.0f;
					pinch_amount = 0.002f * p_screen/ Screen.width;
				
					// The first frame of a pinch only records the finger distance.
					if(distance_prev != 0.0f)
					{
						if(Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y), new Vector2(touchOne.position.x, touchOne.position.y))- distance_prev > 0)
						{
							// Zoom is the change in finger spread times pinch_amount; for example,
							// spreading 50 px at width 1000 gives +0.2.
							zoom_value = (Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y), new Vector2(touchOne.position.x, touchOne.position.y))- distance_prev) * pinch_amount;
						}else if(Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y), new Vector2(touchOne.position.x, touchOne.position.y))- distance_prev < 0)
						{
							zoom_value = (Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y), new Vector2(touchOne.position.x, touchOne.position.y))- distance_prev)*pinch_amount;

						}else
						{
							zoom_value = 0.0f;
						}
					}else
					{
						zoom_value = 0.0f;
					}

					distance_prev = Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y), new Vector2(touchOne.position.x, touchOne.position.y));
				}
			}
		}
		if(checkTouchConditions() && !b_light_rotation)
		{
	        // The limits scale with 35/FOV; for example, at 35° the range is 0.3–8, and at 70° it
	        // is 0.15–4.
	        desiredDistance = Mathf.Clamp(desiredDistance, minDistance/(main_camera.fieldOfView/35.0f), maxDistance/(main_camera.fieldOfView/35.0f));
	        currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * dampening);

	        // A positive zoom moves the camera closer in proportion to the distance; for example,
	        // 0.2 at 60 fps from distance 3 subtracts 0.6. The clamp applies on the next frame.
	        desiredDistance -= zoom_value * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);

	        // Places the rig currentDistance back from the target along the eased rotation's
	        // forward axis.
	        position = target.position - (rotation * Vector3.forward * currentDistance);

	        cam.transform.position = position;

		}
    }
}
