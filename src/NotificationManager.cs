/*
 * Schedules and cancels Android local notifications through Area730.Notifications; when enabled, a
 * pause schedules a fixed series with growing delays, and init or resume cancels all of them.
 */
using UnityEngine;
using Area730.Notifications;

public class NotificationManager : object {

	public static void init(){
		cancelAllNotification();
	}

	public static void RegistNotificationsForiOS(){
	}

	public static void SetNotificationAtSleep(){

		if(!DataManager.LoadNotificationEnabled()){
			return;
		}

		// Reads income from the IncremeterManager singleton, so that instance must exist when the
		// app is paused.
		if(!DataManager.IsActiveCamera() && SingletonMonoBehaviour<IncremeterManager>.Instance.income > 1){
			addNotification(2,"社長！売上が出ました！","売上の回収をしてください！",6*60*60); //6時間
		}
		addNotification(3,"労組が結成されたようです！","社長が来ないので労働者が団結しました！",24*60*60); //24時間
		addNotification(4,"社長！社員が激怒してます！","社長！方針頂けないと会社が回りません！",48*60*60); //48時間
		addNotification(5,"社長！もう限界です！","社長…限界です…今すぐ会社に戻ってください！",72*60*60); //72時間
		addNotification(6,"社長！倒産します…","社長…1時間以内に決済頂けないと倒産します…",95*60*60); //95時間
		addNotification(7,"社長…倒産しました…","社長！倒産しました…責任とってください…",96*60*60+60); //96時間
		addNotification(8, "社員が路頭に…", "社員達が路頭を迷ってます…助けて！", 120*60*60); //120時間
	}

	public static void addNotification(int id, string titleAndroid,string message, int delaySeconds){

		// Only the seconds field is set; TimeSpan carries values above 59 into hours, so 6*60*60
		// gives a six-hour delay.
		System.TimeSpan delay = new System.TimeSpan(0,0,delaySeconds); // 時,分,秒
		NotificationBuilder nb = new NotificationBuilder(id,titleAndroid,message);
		nb.setDelay(delay);
		AndroidNotifications.scheduleNotification(nb.build());
		
	}

	public static void cancelAllNotification(){
		AndroidNotifications.cancelAll();
	}
}
