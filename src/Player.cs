using UnityEngine;

public class Player : MonoBehaviour {
	
	[SerializeField]
	private GameObject MapUI;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Any trigger entered counts as arriving, and its position is passed on as the town position.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		print ("We have arrived to "  + other.transform.position);
		MapUI.GetComponent<MapUI>().arrive(other.transform.position);
	}
}
