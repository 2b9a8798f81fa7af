/*
 * Draws a thin two-point line from this object to whatever a camera ray hits within 2000 units.
 * The ray is cast from endPoint's position, offset by -30 y and -50 z and treated as a screen
 * point.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LaserBeam : MonoBehaviour 
{

	RaycastHit hit;
	LineRenderer line;

	public Material lineMaterial;
	public GameObject endPoint;
	float range=2000;

	void Start () 
	{
		line = GetComponent <LineRenderer>();
		line.SetVertexCount(2);
		line.GetComponent<Renderer>().material = lineMaterial;
		line.SetWidth(0.01f,0.01f);

	}
	
	void Update()
	{
		Vector3 screenPoint = new Vector3(endPoint.transform.position.x, endPoint.transform.position.y-30, endPoint.transform.position.z-50);
		Ray ray= Camera.main.ScreenPointToRay(screenPoint);
		if(Physics.Raycast(ray, out hit, range))
		{
			line.enabled = true;
			line.SetPosition (0, transform.position);
			// The end point is pushed off the hit surface along its normal.
			line.SetPosition(1, hit.point + hit.normal);

		}
	}
}
