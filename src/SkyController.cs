/*
 * Animates the background sky. Before any world is bought a pulsing sun shows, and afterwards a
 * rotating planet; SetWorld picks between them and can be called again when the world count
 * changes. Separately, clouds from the Clouds array are spawned in turn at the right edge, at a
 * random height.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyController : MonoBehaviour {
	private const float CLOUD_MIN_Y = 240f;
	private const float CLOUD_MAX_Y = 600f;
	private const float CLOUD_START_X = 500f;
	public const float CLOUD_END_X = -500f;
	public const float CLOUD_SPEED = -0.5f;

	public GameObject Sun;
	public GameObject Planet;
	private bool isNewWorld;

	private bool isSunExpand;
	private float sunTimeElapsed;

	public GameObject[] Clouds;
	private float cloudTimeElapsed;//時間
	private int cloudCounter;
	// Use this for initialization
	void Start () {
		isSunExpand = false;
		cloudTimeElapsed = 0;
		cloudCounter = 0;
		SetWorld();
	}

	//ワールド変化
	public void SetWorld(){
		if(Sun == null) return;
		// Buying any world switches the view to the planet.
		isNewWorld = (DataManager.GetBuyWorldCount() > 0)? true: false;
		if(isNewWorld){
			Planet.SetActive(true);
			Sun.SetActive(false);
			sunTimeElapsed = 0;
		} else {
			Planet.SetActive(false);
			Sun.SetActive(true);
			sunTimeElapsed = 0;
		}
	}


	void Update () {
		//Expand
		if(Sun != null && Planet != null){
			if(isNewWorld){
				// The rotation moves a fixed 0.02 degrees per frame, so its speed follows the
				// frame rate rather than Time.deltaTime.
				sunTimeElapsed -= 0.02f;
				Planet.transform.rotation = Quaternion.Euler(0f, 0f, sunTimeElapsed);
			} else {
				sunTimeElapsed += Time.deltaTime;
				if(sunTimeElapsed >= 1f){
					sunTimeElapsed = 0f;
					// Once a second the sun switches between scale 1.05 tilted -5 degrees and
					// scale 1 tilted 5 degrees.
					float scale =  isSunExpand? 1: 1.05f;
					Sun.transform.localScale = new Vector3(scale, scale, 1);
					Sun.transform.rotation = Quaternion.Euler(0f, 0f, isSunExpand? 5: -5);
					isSunExpand = ! isSunExpand;
				}
			}

		}
		//Cloud
		cloudTimeElapsed += Time.deltaTime;
		if(cloudTimeElapsed >= 9f){
			// A 30% roll delays the spawn. The timer is not reset, so the roll is tried again each
			// frame until it passes.
			if(Random.value >= 0.7f) return;
			cloudTimeElapsed = 0f;
			GameObject obj = Instantiate(Clouds[cloudCounter]) as GameObject;
			obj.transform.SetParent(this.gameObject.transform);
			obj.transform.localPosition = new Vector3(CLOUD_START_X, Random.Range(CLOUD_MIN_Y, CLOUD_MAX_Y), 0);
			obj.transform.localScale = new Vector3(1,1);

			cloudCounter++;
			// Cycles through the cloud prefabs in order, then starts over.
			if(cloudCounter == Clouds.Length){
				cloudCounter= 0;
			}
		}

	}
}
