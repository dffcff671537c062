using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map scene. It places towns from their saved coordinates and pushes the player toward a clicked
/// town. It saves the player's position every frame, so reloading the scene puts the player back
/// where they were.
/// </summary>
public class MapUI : MonoBehaviour {

	[SerializeField]
	private GameObject Player;

	public GameObject Town;
	
	private bool isPlayerMoving;
	private float moveSpeed = 50f;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("FirstStart") == 1)
		{

			for (int i = 1; i <= 20; i++)
			{
				Vector3 townPos = new Vector3(PlayerPrefs.GetFloat(i + "x"), PlayerPrefs.GetFloat(i + "y"), 0);

				Town = GameObject.Find("Town"+i);
				Town.GetComponent<Town>().TownNumber = i;
				Town.transform.position = townPos;
			}
		}
		Player.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), PlayerPrefs.GetFloat("PlayerY"), 0);
		
	}
	
	// Update is called once per frame
	void Update () {
		PlayerPrefs.SetFloat("PlayerX",Player.transform.position.x);
		PlayerPrefs.SetFloat("PlayerY",Player.transform.position.y);
	}
	
	public void arrive( Vector3 arrivedTownPos)
	{

		// Reaching a town clears the travel cost flag that Move sets.
		PlayerPrefs.SetInt("DailyCost", 0);
		isPlayerMoving = false;
		Player.rigidbody2D.velocity = new Vector2(0f, 0f);
		// check that this is not same place
		if (arrivedTownPos.x != PlayerPrefs.GetFloat("arrivedPosX") || arrivedTownPos.y != PlayerPrefs.GetFloat("arrivedPosY"))
		{
			// Save where the player arrived @ so we can load correct UI scene
			PlayerPrefs.SetFloat("arrivedPosX", arrivedTownPos.x);
			PlayerPrefs.SetFloat("arrivedPosY", arrivedTownPos.y);

			Application.LoadLevel("CityUI");
		}
		
	}
	public void Move( Vector3 moveToPos)
	{
		
		// Velocity is cleared before each new push, so a click changes direction instead of adding
		// to the old motion.
		Player.rigidbody2D.velocity = new Vector2(0f, 0f);
		// Move towards the clicked town, also the one we arrived at and also on the way to another
		isPlayerMoving = true;
		print ("Move function is called to " + moveToPos);
		Vector3 Direction = moveToPos - Player.transform.position;
		Direction.Normalize();
		PlayerPrefs.SetInt("DailyCost", 1);
		Player.rigidbody2D.AddForce(Direction * moveSpeed );
	}
}
