/*
 * Consent dialog: OK registers iOS notifications, records the agreement, then closes.
 */
using UnityEngine;

public class NotificationPopUpDialog : DefaultPopUpDialog {
	void Start () {			
	}

	public void ClickOK () {
		NotificationManager.RegistNotificationsForiOS();//承諾

		DataManager.Agree();

		Close();
	}


}
