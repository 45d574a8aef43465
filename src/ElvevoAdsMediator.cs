/*
 * Picks the network for each interstitial ad from a weighted list downloaded at startup, and keeps
 * one instance alive across scenes. Until that list has parsed, hasCachedInterstitial returns
 * false. Every display at once chooses and caches the next network.
 */
using UnityEngine;
using System.Collections;

public class ElvevoAdsMediator : MonoBehaviour {

	private static ElvevoAdsMediator __instance;
	private static int __moduloCount;
	private static ArrayList __networks;
	private static string __nextAdsNetwork;
	private static bool __isMediatorLoaded;
	private static int __errorCount;
	private bool __inited;
	
	void Start(){
		// A mediator in a later scene destroys itself, so the static state stays tied to the first
		// one.
		if(__instance != null) {
            Destroy(this.gameObject);
            return;
        }
		
		Log("START ADS");
		
		if(__inited){
			return;	
		}
		__inited = true;
		DontDestroyOnLoad(this.gameObject);
		__instance = this;
		
		Init();
		
	}
	
	IEnumerator LoadList() {
		
		Log("Loading mediator");
		
		WWW www = new WWW("http://config-host.example/static/mediator.txt");
        yield return www;
		
		Log("mediator loaded : "+www.error);
		
		if(www.error == null || www.error == string.Empty ){
			
			__isMediatorLoaded = true;
			
			__networks = new ArrayList();
			string datas = www.text;
			
			// The text holds 'name=weight' pairs split on ';'. Each name is added weight times, so
			// 'chartboost=3;admob=1' gives four entries and chartboost a 3 in 4 chance.
			string[] networks = datas.Split(';');
			
			for(int i=0; i<networks.Length ; i++){
				string[] networkDatas = networks[i].Split('=');
				string networkName = networkDatas[0];
				int networkWeight = int.Parse( networkDatas[1] );
				
				for(int j=0; j<networkWeight ; j++){
					__networks.Add( networkName);
					Log("adding network : "+networkName);
				}
			}
			
			cacheNextInterstitial();
			
		}
		
		
    }
	
	static void cacheNextInterstitial(){
		
		int randomNumb = Random.Range(0,__networks.Count);
		__nextAdsNetwork = (string)__networks[randomNumb];
		
		switch(__nextAdsNetwork){
			case "chartboost":
				ChartboostProxy.Cache();
				break;
			case "admob":
				AdmobProxy.Cache();
				break;
		}
	}
	
	public static bool hasCachedInterstitial(int moduloCount){
		
		if(!__isMediatorLoaded){
			return false;
		}
		
		__moduloCount ++ ;
		
		// Only every moduloCount-th call checks readiness. With 3, calls 1 and 2 return false. A
		// moduloCount of zero makes the modulo throw.
		if(__moduloCount % moduloCount > 0 ){
			return false;
		}
		
		
		bool isReady = false;
		
		switch(__nextAdsNetwork){
			case "chartboost":
				isReady = ChartboostProxy.IsReady();
				break;
			case "admob":
				isReady = AdmobProxy.IsReady();
				break;
		}
		
		if(isReady){
			return true;
		}
		
		// The counter steps back so the next call checks again. The second miss since the last
		// pick switches to a new random network.
		__moduloCount --;
		__errorCount ++;
		
		if(__errorCount > 1){
			cacheNextInterstitial();
			__errorCount =0;
		}
		return false;
	}
	
	public static void showInterstitial(){

		switch(__nextAdsNetwork){
			case "chartboost":
				ChartboostProxy.Display();
				break;
			case "admob":
				AdmobProxy.Display();
				break;
		}
		
		cacheNextInterstitial();
	}

	
	
	void Init(){
		 StartCoroutine( LoadList() );
		
		AdmobProxy.Init("YOUR_ADMOB_AD_UNIT_ID");
		ChartboostProxy.Init();
		
	}
	
	static string __log = string.Empty;
	
	public static void Log(string msg){
		__log = msg + "\n" + __log;
	}
	
	void OnGUIXX(){
		GUI.Box(new Rect(10,10,300,300),__log);
	}
}
