// Stand-in for the EasyTween UI tween plug-in: nothing moves; it keeps the open or closed state that
// its animation would end in, and the duration it was given.
using UnityEngine;

public class EasyTween : MonoBehaviour {
	internal bool open;
	internal float duration;

	public void OpenCloseObjectAnimation() {
		open = !open;
	}

	public void SetAnimatioDuration(float seconds) {
		duration = seconds;
	}
}
