using UnityEngine;

/// <summary>
/// A clickable town marker. MapUI assigns TownNumber and the position on first start.
/// </summary>
public class Town : MonoBehaviour {
	
	[SerializeField]
	private GameObject MapUI;
	
	public int TownNumber;
	
	// Use this for initialization
	void Start () {
		// Replaces whatever was set in the inspector with the object tagged "Manager", which must
		// carry a MapUI component.
		MapUI = GameObject.FindGameObjectWithTag("Manager");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown () 
	{
		print ("mouse down at: "  + this.gameObject.transform.position );
		MapUI.GetComponent<MapUI>().Move(this.gameObject.transform.position);
		// Save that this record is current city player has arrived. 
		PlayerPrefs.SetInt("CityArrive", TownNumber);
		// Save arrivedPosX and arrivedPosY as something stupid just in case we loaded mapUI again
		// for some reason (example: lost too much HP)
		PlayerPrefs.SetFloat("arrivedPosX", 1000);
		PlayerPrefs.SetFloat("arrivedPosY", 1000);
	}
}
