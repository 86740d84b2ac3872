/*
 * On start, logs the Splash screen to analytics, then loads the Vehicle Selection scene after five
 * seconds of scaled time.
 */
using UnityEngine;
using System.Collections;

public class loadgame : MonoBehaviour {

	
	void Start () {
		     GoogleAnalytics.instance.LogScreen("Splash");
        StartCoroutine("loadVehicleSelection");
    }

	IEnumerator loadVehicleSelection() {
            yield return new WaitForSeconds(5f);
            Application.LoadLevel("Vehicle Selection");
			
        }
}
