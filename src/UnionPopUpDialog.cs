/*
 * OK starts the union boost, saves the data so the boost persists, and closes the dialog.
 */
using UnityEngine;

using UnityEngine.UI;





public class UnionPopUpDialog : DefaultPopUpDialog {
	public GameObject AlertTex;
	
	void Start () {		
		
	}
	
	public void HideAlertTex(){
		AlertTex.SetActive(false);
	}
	
	public void ClickOK () {
		DataManager.StartUnionBoost();
		DataManager.SaveData();
		
		Close();
	}
	
	
}
