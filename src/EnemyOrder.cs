/*
 * Gives static access to the enemy list ordered in the inspector, where the index equals the
 * mission number. Awake caches the instance, and the getters fall back to finding the object named
 * EnemyOrder if they are called before Awake.
 */
using UnityEngine;

public class EnemyOrder : MonoBehaviour {
	public GameObject[] enemiesOrder; 
	static EnemyOrder instance;
	void Start()
	{
	}
	void Awake()
	{
		instance = gameObject.GetComponent<EnemyOrder>();
	}
	public static GameObject GetEnemyAt(int index)
	{
		if (instance == null)
		{
			instance =GameObject.Find("EnemyOrder").GetComponent<EnemyOrder>();
		}
		
		Debug.Log("get enemy at : " + index + " " + instance.enemiesOrder.Length);
		return instance.enemiesOrder[index];
	}
	
	public static GameObject[] GetList()
	{
		if (instance == null)
		{
			instance =GameObject.Find("EnemyOrder").GetComponent<EnemyOrder>();
		}
		return instance.enemiesOrder;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
