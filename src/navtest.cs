/*
 * When joystick button 0 is pressed, calculates a navmesh path from this object to the object
 * named GOAL. It draws the path with a LineRenderer and moves NAV1, NAV2 and NAV3 onto its first
 * three corners.
 */
using UnityEngine;
using UnityEngine.AI;

//ランタイムにnavmeshで経路計算をLineRendererで描画
public class navtest : MonoBehaviour
{
	
	LineRenderer LR;
	NavMeshAgent agent;
	NavMeshPath  path;
	public int index;
	public int length;

	// Use this for initialization
	void Start ()
	{
		LR = GetComponent<LineRenderer>();
		path = new NavMeshPath();
		agent = GetComponent<NavMeshAgent> ();
		index = 0;

		LR.enabled = true;
		LR.SetWidth(0.1f, 0.1f);

		// The agent does not move this transform; it is used only alongside the path query.
		agent.updatePosition = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown("joystick button 0")) {

			Vector3 goal = GameObject.Find("GOAL").transform.position;
			NavMesh.CalculatePath(transform.position, goal, NavMesh.AllAreas, path);

			length=path.corners.Length;

			LineRender();

			GameObject nav1 = GameObject.Find("NAV1");
			GameObject nav2 = GameObject.Find("NAV2");
			GameObject nav3 = GameObject.Find("NAV3");

			// Each marker moves only if the path has enough corners, so unused markers stay where
			// they were.
			if(path.corners.Length>=1){
				nav1.transform.position = path.corners[0];
			}
			if(path.corners.Length>=2){
				nav2.transform.position = path.corners[1];
			}
			if(path.corners.Length>=3){
				nav3.transform.position = path.corners[2];
			}
		}
	}

	void LineRender()
	{
		if (LR == null) return;
		if (path == null) return;
		if (path.corners == null) return;
		
		//LineRendererの設定反映
		LR.SetVertexCount( path.corners.Length);

		//計算で求めた値を設定
		for (int i = 0; i < path.corners.Length; i++)
		{
			Vector3 tmp=path.corners[i];
			// Corners before index are drawn at this object's own position. Every point is raised
			// 0.5 units.
			if(i<index){
				tmp =transform.position;
			}
			LR.SetPosition(i, tmp + 0.5f*Vector3.up);
			LR.SetColors(Color.red, Color.blue);
		}
	}
}
