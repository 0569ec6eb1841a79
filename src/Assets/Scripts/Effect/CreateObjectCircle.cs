/*
 * Create places objectNumber copies of the prefab evenly round a circle of the given radius and
 * parents each copy to this object.
 */
using UnityEngine;

public class CreateObjectCircle : MonoBehaviour
{
	public int objectNumber;
	public float radius;
	public GameObject objectPrefab;

	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
	
	public void Create()
	{
		for(int i=0; i<objectNumber; i++)
		{
			// The angle is measured from straight up towards +x; with 4 objects, i = 1 gives
			// (radius, 0).
			Vector3 tempVector = new Vector3(radius*Mathf.Sin(Mathf.PI*2f/objectNumber*i), radius*Mathf.Cos(Mathf.PI*2f/objectNumber*i), 0);
			GameObject newObject = Instantiate(objectPrefab, tempVector, Quaternion.identity) as GameObject;
			newObject.transform.parent = gameObject.transform;
		}
	}
}
