/*
 * Shows and hides UI panels from the inspector-assigned list by GameObject name. The static calls
 * use the instance stored in Start, so that Start must have run first.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
	public GameObject[] panels;
	static PanelManager instance;
	
	public static void DeactivateAll(){
		foreach(GameObject panel in instance.panels){
			NGUITools.SetActive (panel,false);
		}
	}
	
	public static void DeactivatePanel(string panelName){
		foreach(GameObject panel in instance.panels){
			// Every panel with a matching name is changed. A name with no match changes nothing.
			if(panel.name == panelName){
				NGUITools.SetActive (panel,false);
			}
		}
	}
	
	public static void ActivatePanel(string panelName){
		foreach(GameObject panel in instance.panels){
			if(panel.name == panelName){
				NGUITools.SetActive (panel,true);
			}
		}
	}
	
	void Start(){
		instance = this;
	}
}
