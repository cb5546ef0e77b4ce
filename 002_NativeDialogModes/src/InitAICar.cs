using UnityEngine;

public class InitAICar : MonoBehaviour 
{
	public GameObject AI_CarPrefab;
	Vector3 LastSavedPos;
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
