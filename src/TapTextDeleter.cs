/*
 * Plays its EasyTween animation on start and lets callers set the shown text.
 */
using UnityEngine;

public class TapTextDeleter : MonoBehaviour {

	void Start () {
		//アニメーション再生

		this.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public void SetText(string message){
		this.GetComponent<UnityEngine.UI.Text>().text = message; 
	}
}
