/*
 * Adds frame time each frame and, once the total reaches timeDelay, asks Unity to load the named
 * scene.
 */
using UnityEngine;

public class ChangeSceneDelay : MonoBehaviour {
	public string sceneName;
	public float timeDelay;
	private float timer;
	
	// Initialisation
	void Start ()
	{
	}
	
	// Updates all variables
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= timeDelay)
		{
			Application.LoadLevel(sceneName);
		}
	}
}
