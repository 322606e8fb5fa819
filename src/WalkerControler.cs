/*
 * Moves a walker a fixed step per frame along a slope set by SetUpWalker and destroys it once it
 * passes an edge.
 */
using UnityEngine;

public class WalkerControler : MonoBehaviour {
	protected bool isGotoRight;
	protected float Speed;
	protected float Ratio;

	void Start () {
	
	}
	
	void Update () {
		Move();
	}
	
	protected void Move(){
		Vector3 pos = this.transform.localPosition;
		if(isGotoRight){
			// Rightward walkers follow nextPosY and are removed past x 460 or below
			// GameManager.BASE_Y_DEAD.
			float newY = nextPosY(pos);
			this.transform.localPosition = new Vector3(pos.x + Speed, newY, pos.z);
			if(this.transform.localPosition.x > 460 || this.transform.localPosition.y < GameManager.BASE_Y_DEAD){
				Destroy(this.gameObject);
			}
		} else {
			// Leftward walkers change y by minus Speed * Ratio each frame and are removed only
			// past x -460.
			this.transform.localPosition = new Vector3(pos.x - Speed, pos.y - Speed * Ratio, pos.z);
			if(this.transform.localPosition.x < -460){
				Destroy(this.gameObject);
			}
		}
	}
	
	public void SetUpWalker(bool _isGoRight, float _speed, float _ratio){
		isGotoRight = _isGoRight;
		Speed = _speed;
		Ratio = _ratio;
	}
	
	protected virtual float nextPosY(Vector3 pos){
		// On the right half the slope is 1.7 times steeper. For example, Speed 2 and Ratio 0.5 add
		// 1.7 per frame when x is above 0, and 1 otherwise.
		return (pos.x > 0)? pos.y + Speed * Ratio * 1.7f: pos.y + Speed * Ratio;

	}
	
	
}
