/*
 * Every frame, an object named MYindi copies the car-tagged object's rotation and local X/Z
 * position; any other object copies only the local X/Z of the object named Cylinder, keeping its
 * own height.
 */
using UnityEngine;

public class followTarget : MonoBehaviour {

    GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(gameObject.name=="MYindi")
        target = GameObject.FindGameObjectWithTag("car");
        else
        target = GameObject.Find("Cylinder");
        if(gameObject.name=="MYindi")
        transform.rotation = target.transform.rotation;
        transform.localPosition = new Vector3(target.transform.localPosition.x, transform.localPosition.y, target.transform.localPosition.z);
        
	}
}
