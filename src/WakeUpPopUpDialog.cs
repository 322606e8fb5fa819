/*
 * Wake-up dialog that shows the capital earned while away. OK closes it, logs a declined camera
 * suggestion if the camera is not active, and then credits the sleeping capital. The buy button
 * logs that choice instead and starts the purchase of item 3.
 */
using UnityEngine;

using UnityEngine.UI;





public class WakeUpPopUpDialog : DefaultPopUpDialog {
	
	public Text IdleIncomeText;
	
	
	void Start () {		
		
	}
	
	public void SetIdleIncome(string message){
		IdleIncomeText.text = message;
	}
	
	public void ClickOK () {
		Close();
		
		if(!DataManager.IsActiveCamera()){
			// The sleeping capital is cut down to a long to serve as the event value.
			SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RecomendCameraDialog","Cancel", "InGame", (long)DataManager.GetSleepingCapital());
		}
		
		//受け取る
		SingletonMonoBehaviour<IncremeterManager>.Instance.AddSleepingCapital();
		
	}
	
	public void ClickBuyCamera(){
		SoundManager.SeDecide();
		SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RecomendCameraDialog","SelectItem", "InGame", (long)DataManager.GetSleepingCapital());
		SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(3);
	}
	
	/// <summary>
	/// Clearing isWakeUpNoCamera here covers every way the dialog closes, not only OK.
	/// </summary>
	public override void Close(){
		SingletonMonoBehaviour<PopUpManager>.Instance.isWakeUpNoCamera = false;
		base.Close();
	}
	
}
