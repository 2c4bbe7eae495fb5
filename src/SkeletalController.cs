/*
 * Draws a stick-figure skeleton with four line renderers that follow twenty joint transforms of
 * the loaded model. Start creates the renderers, FindJoints fills the joint array by name and
 * turns drawing on, and LateUpdate moves every line vertex to its joint each frame.
 */
using UnityEngine;
using System;

public class SkeletalController : MonoBehaviour {

	public Transform[] joints = new Transform[20];

	public GameObject[] LineRenderer_GO = new GameObject[4];
	public GameObject lineRenderers;

	private LineRenderer lineRenderer;
	private LineRenderer lineRenderer2;
	private LineRenderer lineRenderer3;
	private LineRenderer lineRenderer4;

	public Material mat;
	public bool skeletal_enabled = false;
	
	void Start () {
		lineRenderer = LineRenderer_GO[0].AddComponent<LineRenderer>();
		lineRenderer2 = LineRenderer_GO[1].AddComponent<LineRenderer>();
		lineRenderer3 = LineRenderer_GO[2].AddComponent<LineRenderer>();
		lineRenderer4 = LineRenderer_GO[3].AddComponent<LineRenderer>();
		
		lineRenderer.material = mat;
		lineRenderer.SetWidth(0.01f, 0.01f);
		// Each vertex count must equal the number of SetPosition calls for that renderer in
		// LateUpdate: 5, 10, 4 and 8.
		lineRenderer.SetVertexCount(5);
		
		lineRenderer2.material = mat;
		lineRenderer2.SetWidth(0.01f, 0.01f);
		lineRenderer2.SetVertexCount(10);
		
		lineRenderer3.material = mat;
		lineRenderer3.SetWidth(0.01f, 0.01f);
		lineRenderer3.SetVertexCount(4);
		
		lineRenderer4.material = mat;
		lineRenderer4.SetWidth(0.01f, 0.01f);
		lineRenderer4.SetVertexCount(8);
	}

	public void FindJoints()
	{
		// Looks up objects named Joint1 to Joint20 into slots 0 to 19. Each must exist in the
		// scene when this runs, because the result's transform is read directly.
		for(int i=1; i<=joints.Length; i++)
		{
			joints[i-1] = GameObject.Find("Joint"+i).transform;
		}

		skeletal_enabled = true;
	}
	
	void LateUpdate () {

		// Running in LateUpdate uses joint positions after animation has posed them this frame.
		// Drawing is skipped while the first joint is missing or destroyed, as after a model swap
		// until FindJoints runs again.
		if(skeletal_enabled && joints[0] != null && !joints[0].Equals(null))
		{
			lineRenderer.SetPosition (0, joints[0].position);
			lineRenderer.SetPosition (1, joints[1].position);
			lineRenderer.SetPosition (2, joints[18].position);
			lineRenderer.SetPosition (3, joints[19].position);
			lineRenderer.SetPosition (4, joints[1].position);
			
			// Some joints appear in several strips, such as 18 and 19, so the separate strips meet
			// at shared points.
			lineRenderer2.SetPosition (0, joints[14].position);
			lineRenderer2.SetPosition (1, joints[7].position);
			lineRenderer2.SetPosition (2, joints[6].position);
			lineRenderer2.SetPosition (3, joints[5].position);
			lineRenderer2.SetPosition (4, joints[18].position);
			lineRenderer2.SetPosition (5, joints[19].position);
			lineRenderer2.SetPosition (6, joints[2].position);
			lineRenderer2.SetPosition (7, joints[3].position);
			lineRenderer2.SetPosition (8, joints[4].position);
			lineRenderer2.SetPosition (9, joints[15].position);
			
			lineRenderer3.SetPosition (0, joints[5].position);
			lineRenderer3.SetPosition (1, joints[8].position);
			lineRenderer3.SetPosition (2, joints[11].position);
			lineRenderer3.SetPosition (3, joints[2].position);
			
			lineRenderer4.SetPosition (0, joints[16].position);
			lineRenderer4.SetPosition (1, joints[10].position);
			lineRenderer4.SetPosition (2, joints[9].position);
			lineRenderer4.SetPosition (3, joints[8].position);
			lineRenderer4.SetPosition (4, joints[11].position);
			lineRenderer4.SetPosition (5, joints[12].position);
			lineRenderer4.SetPosition (6, joints[13].position);
			lineRenderer4.SetPosition (7, joints[17].position);
		}
	}
}
