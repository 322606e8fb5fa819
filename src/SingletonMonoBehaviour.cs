/*
 * Base class giving each MonoBehaviour type one shared instance, found lazily with
 * FindObjectOfType and cached; any other object of that type destroys its GameObject when checked.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
	
	public static T Instance {
		get { 
			if(instance == null ){
				instance = (T)FindObjectOfType(typeof(T));
				if(instance == null){
					Debug.LogError(typeof(T) + "is nothing");
				}
			}

			return instance;
		
		}
	}

	void Awake() {
		CheckInstance();
	}

	// このゲームオブジェクトがインスタンス (Singleton であるべきインスタンス) であるかをチェックし、
	// そうでなければ自身を Destroy する。

	protected bool CheckInstance() {
		if( this == Instance ) {
			return true;
		} else {
			Destroy( this.gameObject );
			return false;
		}
	}

}
