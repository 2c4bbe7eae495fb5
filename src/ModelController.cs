/*
 * Shows one character model under this object and lets the user swap models, cycle four material
 * looks with or without rim lighting, toggle a skeleton overlay and scrub the current animation.
 * InstantiateModel clones the template, retextures the clothes materials, rebuilds the material
 * arrays and applies the current look. A coroutine then asks SkeletalController to find the new
 * joints at end of frame. id_mat and b_enable_rim together pick one of eight material arrays, and
 * pause_time carries the animation position between pause, resume and scrubbing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class ModelController : MonoBehaviour {

	private GameObject model_mesh;
	private GameObject model;

	public GameObject camera_skeletal;

	private Animation anim;

	private SkeletalController skeletal_controller;

	public Image material_btn;
	public Image skeletal_btn;

	public Material face_mat_no_rim;
	public Material hair_mat_no_rim;
	public Material clothes_mat_no_rim;	
	public Material face_mat;
	public Material hair_mat;
	public Material clothes_mat;
	public Material basic_mat;
	public Material basic_mat_norim;
	public Material white_mat;
	public Material white_mat_norim;
	public Material line_mat;
	public Material line_mat_norim;
	
	private float pause_time;

	/// <summary>
	/// Indexed by model id minus one, so it needs an entry for every id from 1 up to NUM_MODELS.
	/// </summary>
	public Texture[] clothes_textures = new Texture[Params.NUM_MODELS];

	private Material[] mats_norim = new Material[4];
	private Material[] mats = new Material[4];

	private Material[] basic_mats = new Material[4];
	private Material[] white_mats = new Material[4];
	private Material[] line_mats = new Material[4];

	private Material[] basic_mats_norim = new Material[4];
	private Material[] white_mats_norim = new Material[4];
	private Material[] line_mats_norim = new Material[4];

	private bool b_enable_rim = true;
	/// <summary>
	/// Starts true because Start calls showSkeletal, which flips it, so the overlay begins hidden.
	/// </summary>
	private bool b_skeletal = true;
	
	public string current_anim_name = "idle_10";

	/// <summary>
	/// Current look, cycling 1 to 4: per-model materials, basic, white, line.
	/// </summary>
	private int id_mat = 1;

	// Use this for initialization
	void Start () {
		InstantiateModel (1);
		skeletal_controller = GetComponent<SkeletalController>();
		
		showSkeletal();
	}
	
	/// <summary>
	/// Picks the array that matches id_mat and the flag, and stores the flag so changeMat and
	/// InstantiateModel can reapply it; an id_mat outside 1 to 4 leaves the renderer unchanged.
	/// </summary>
	public void enableRim(bool b_enable)
	{
		if(!b_enable)
		{
			if( id_mat == 1)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = mats_norim;
			}
			else if( id_mat == 2)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = basic_mats_norim;
			}
			else if( id_mat == 3)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = white_mats_norim;
			}
			else if( id_mat == 4)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = line_mats_norim;
			}
			
			b_enable_rim = false;
		}
		else
		{
			if( id_mat == 1)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = mats;
			}
			else if( id_mat == 2)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = basic_mats;
			}
			else if( id_mat == 3)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = white_mats;
			}
			else if( id_mat == 4)
			{
				model_mesh.GetComponent<SkinnedMeshRenderer>().materials = line_mats;
			}
			
			b_enable_rim = true;
		}
	}

	private void refreshMaterials(int id_model)
	{	
		// Expects the skinned mesh two levels down, under the model's first child.
		model_mesh = model.transform.GetChild(0).GetChild(0).gameObject;
		
		// Entry order must follow each model's submesh order, which differs by id; an id not
		// listed here keeps the previous arrays.
		if(id_model == 1)
		{
			mats_norim = new Material[]{clothes_mat_no_rim, hair_mat_no_rim, face_mat_no_rim, clothes_mat_no_rim};
			mats = new Material[]{clothes_mat, hair_mat, face_mat, clothes_mat};
		}
		else if( id_model == 2 || id_model == 5 || id_model == 8)
		{
			mats_norim = new Material[]{clothes_mat_no_rim, face_mat_no_rim, clothes_mat_no_rim, hair_mat_no_rim};
			mats = new Material[]{clothes_mat, face_mat, clothes_mat, hair_mat};
		}
		else if( id_model == 3 || id_model == 7)
		{
			mats_norim = new Material[]{clothes_mat_no_rim, clothes_mat_no_rim, face_mat_no_rim, hair_mat_no_rim};
			mats = new Material[]{clothes_mat, clothes_mat, face_mat, hair_mat};
		}
		else if( id_model == 4)
		{
			mats_norim = new Material[]{face_mat_no_rim, clothes_mat_no_rim, clothes_mat_no_rim, hair_mat_no_rim};
			mats = new Material[]{face_mat, clothes_mat, clothes_mat, hair_mat};
		}
		else if( id_model == 6)
		{
			mats_norim = new Material[]{hair_mat_no_rim, face_mat_no_rim, clothes_mat_no_rim, clothes_mat_no_rim};
			mats = new Material[]{hair_mat, face_mat, clothes_mat, clothes_mat};
		}
		
		// The solid looks put one material on all four slots.
		basic_mats = new Material[]{basic_mat, basic_mat, basic_mat, basic_mat};
		basic_mats_norim = new Material[]{basic_mat_norim, basic_mat_norim, basic_mat_norim, basic_mat_norim};
		
		white_mats = new Material[]{white_mat, white_mat, white_mat, white_mat};
		white_mats_norim = new Material[]{white_mat_norim, white_mat_norim, white_mat_norim, white_mat_norim};

		line_mats = new Material[]{line_mat, line_mat, line_mat, line_mat};
		line_mats_norim = new Material[]{line_mat_norim, line_mat_norim, line_mat_norim, line_mat_norim};
	}
	
	public void setTextureMaterials(int id_model)
	{
		// Sets mainTexture on the assigned material assets themselves, so every renderer using
		// them shows it; id 1 reads index 0.
		clothes_mat.mainTexture = clothes_textures[id_model-1];
		clothes_mat_no_rim.mainTexture = clothes_textures[id_model-1];
	}
	
	public void changeMat()
	{
		// Wraps 4 back to 1, so four calls return to the starting look.
		id_mat++;
		
		if(id_mat == 5)
			id_mat = 1;
		
		enableRim(b_enable_rim);
		
		if(id_mat == 1)
		{
			// The blue tint marks the default look, and grey marks any other.
			material_btn.GetComponent<Image>().color = new Color32(74, 115, 150, 255);
		}
		else
		{
			material_btn.GetComponent<Image>().color = new Color32(90, 90, 90, 255);
		}
	}
	
	public void showSkeletal()
	{
		b_skeletal = !b_skeletal;
		
		skeletal_controller.lineRenderers.SetActive(b_skeletal);
		skeletal_controller.enabled = b_skeletal;
		
		camera_skeletal.SetActive(b_skeletal);
		
		if(b_skeletal)
		{
			skeletal_btn.GetComponent<Image>().color = new Color32(74, 115, 150, 255);
		}
		else
		{
			skeletal_btn.GetComponent<Image>().color = new Color32(90, 90, 90, 255);
		}
	}
	
	public void InstantiateModel( int id_model )
	{
		// The third child is treated as the previously loaded model; the first two are left in
		// place.
		if(transform.childCount > 2)
			Destroy(transform.GetChild(2).gameObject);
		
		model = GameObject.Instantiate( TemplatesActivity.getInstance().getTemplateGObyName("model"+id_model));
		model.transform.SetParent(transform);
		model.transform.localPosition = Vector3.zero;

		anim = model.GetComponent<Animation>();

		setTextureMaterials(id_model);
		refreshMaterials(id_model);
		enableRim(b_enable_rim);
		
		// Destroy takes effect later in the frame, so waiting until end of frame keeps the by-name
		// joint search from finding the old model's joints.
		StartCoroutine (waitForJoints());
		
		loadAnimation(current_anim_name);
	}

	private IEnumerator waitForJoints()
	{
		yield return new WaitForEndOfFrame ();

		gameObject.GetComponent<SkeletalController> ().FindJoints ();
	}
	
	public void PauseAnimation()
	{
		AnimationState state = anim[current_anim_name];
		// The time is read before Stop because Stop rewinds the clip.
		pause_time = state.time;
		anim.Stop();
	}

	public void ResumeAnimation()
	{
		anim[current_anim_name].time = pause_time;
		anim.Play(current_anim_name);
	}

	public float getAnimPos()
	{
		float res = 0;

		// Returns the fractional part of time over length, so a 2 second clip at time 5.5 gives
		// 2.75 and then 0.75. While stopped, it uses the saved pause_time.
		if(anim.isPlaying)
		{
			AnimationState state = anim[current_anim_name];
			res = state.time/state.length;
			res = res-(int)res;
		}
		else
		{
			AnimationState state = anim[current_anim_name];
			res = pause_time/state.length;
			res = res-(int)res;
		}

		return res;
	}

	public void setAnimPos(float value)
	{
		AnimationState state = anim[current_anim_name];
		// For example, value 0.25 on a 4 second clip sets time 1. The clip plays for one frame to
		// pose the model there, then stopAnim pauses it and saves that time.
		state.time = value*state.length;
		anim.Play(current_anim_name);
		StartCoroutine(stopAnim());
	}

	public void loadAnimation(string animation_name)
	{
		current_anim_name = animation_name;
		// Zeroing pause_time first makes ResumeAnimation start the new clip at its beginning.
		pause_time = 0;
		anim.Play(current_anim_name);
		ResumeAnimation();
	}

	private IEnumerator stopAnim()
	{
		yield return new WaitForEndOfFrame();
		PauseAnimation();
	}

}
