using UnityEngine;

/// <summary>
/// Fixed-size pool; it never grows past numberOfObjects.
/// </summary>
public class Pool : MonoBehaviour {

	private GameObject[] ObjectPool;

	private GameObject ObjectToPool;

	public void CreatePool(GameObject ObjectToPool, int numberOfObjects){
		// Replaces any earlier pool; every copy starts inactive.
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;
		for (int i = 0; i < ObjectPool.Length; i++) {
			ObjectPool [i] = Instantiate (ObjectToPool) as GameObject;
			ObjectPool [i].SetActive (false);
		}
	}

	/// <summary>
	/// Returns the first inactive entry, after activating it. Destroyed entries are recreated
	/// inactive and then taken like any free one. Returns null when no entry is free.
	/// </summary>
	public GameObject GetObject(){
		for (int i = 0; i < ObjectPool.Length; i++) {
			if ( ObjectPool[i] ) { 
				if (ObjectPool [i].activeSelf == false) {
					ObjectPool [i].SetActive (true);
					return ObjectPool [i];
				}
			} else {
				ObjectPool [i] = Instantiate (ObjectToPool) as GameObject;
				ObjectPool [i].SetActive (false);
				i--;
			}
		}
		return null;
	}
}
