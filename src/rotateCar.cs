using UnityEngine;

/// <summary>
/// Showcase turner: spins -0.2 degrees about Y each frame, so speed depends on frame rate.
/// </summary>
public class rotateCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, -0.2f, 0);
	}
}
