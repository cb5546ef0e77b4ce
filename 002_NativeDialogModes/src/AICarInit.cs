using UnityEngine;
public class AICarInit : MonoBehaviour {
		
	private bool AicarInit = false;
	/// <summary>
	/// Prefab for computer-driven cars, assigned in the Inspector.
	/// </summary>
	public GameObject Ai_CarPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
