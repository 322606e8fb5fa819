/*
 * Destroys its own GameObject once three seconds have passed since Start.
 */
using UnityEngine;

public class SmokeDeleter : MonoBehaviour {
	private float timeElapsed;

	void Start () {
		timeElapsed = 0;
	}

	void Update () {
		timeElapsed += Time.deltaTime;
		if(timeElapsed >= 3){
			Destroy(this.gameObject); 
		}
	}
}
