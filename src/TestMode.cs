/*
 * Keeps a single instance alive across scenes and, in forced test mode, writes campaign levels and
 * purchase flags into PlayerPrefs at Awake from inspector settings.
 */
using UnityEngine;

public class TestMode : MonoBehaviour {
	
	public int levelCampaign0;
	public int levelCampaign1;
	public int levelCampaign2;
	public bool unlimitedEnergy;
	public bool clearProgress;
	public bool clearPurchasesAtStart;
	public bool forceMobileTest;
	public bool level1Purchased;
	public bool level2Purchased;
	public bool bundlePurchased;
	
	public static TestMode instance;
	
	void Awake(){
		
		// A later copy destroys itself, so only the first scene's settings apply.
		if (instance != null) {
            Destroy(this.gameObject);
            return;
        }
		
		instance =  this;
		DontDestroyOnLoad(transform.gameObject);
	
		if(forceMobileTest){
			
			// Each campaign's stored level is set to its inspector value, so 0 resets it and a
			// larger value skips ahead.
			if(clearProgress){
				PlayerPrefs.SetInt("campaign0Level",levelCampaign0);
				PlayerPrefs.SetInt("campaign1Level",levelCampaign1);
				PlayerPrefs.SetInt("campaign2Level",levelCampaign2);
			}
			
			if(clearPurchasesAtStart){
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.eagle",0);
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.sukoi",0);
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.bundle",0);
			}
			
			// These steps run after the clearing step, so a purchase flag set here wins even when
			// clearPurchasesAtStart is also on.
			if(level1Purchased){
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.eagle",1);
			}
			
			if(level2Purchased){
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.sukoi",1);
			}
			
			if(bundlePurchased){
				PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.bundle",1);
			}
			
		}else{
			
			// Outside forced test mode unlimitedEnergy is turned off whatever the inspector says.
			unlimitedEnergy = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
