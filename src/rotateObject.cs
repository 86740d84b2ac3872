using UnityEngine;

/// <summary>
/// Showcase turner: spins 0.3 degrees about Y each frame, so speed depends on frame rate.
/// </summary>
public class rotateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 0.3f, 0);
	}
}
