/*
 * Highlights an object while gazed at by swapping between two materials. It does so only when the
 * camera named cam is in front of the object (lower z) and less than 5 units away along z.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class MaterialHover : MonoBehaviour {

	[SerializeField]
	Material m_NormalMaterial;

	[SerializeField]
	Material m_OverMaterial;

	Renderer rend;
	Transform cam;

	void Awake()
	{
		// Set here rather than through rend, which is assigned only in Start.
		gameObject.GetComponent<Renderer>().material = m_NormalMaterial;
		cam = GameObject.Find("cam").GetComponent<Transform>();
	}

	void Start()
	{
		rend = gameObject.GetComponent<Renderer>();
	}

	void Update () {

	}

	public void HandleOver()
	{
		if (isReachable())
		{
			rend.material = m_OverMaterial;
		} 

	}

	public void HandleOut()
	{
		if (isReachable())
		{
			rend.material = m_NormalMaterial;
		} 
	}

	public bool isReachable()
	{
		if (cam.position.z < transform.position.z)
		{
			if (Mathf.Abs(transform.position.z - cam.position.z) < 5) //if your'e able to reach
			{
				return true;
			} 
		} 
		return false;
	}
}
