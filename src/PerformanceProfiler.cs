/*
 * Draws an on-screen box with graphics and system memory sizes, in megabytes, on every GUI pass.
 */
using UnityEngine;

public class PerformanceProfiler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnGUI(){
		GUI.Box(new Rect( 10 , 10 , 300, 300 ),"Memory : " + SystemInfo.graphicsMemorySize + " - "  + SystemInfo.systemMemorySize);
	}
}
