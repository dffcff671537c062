/*
 * Offers the level-up skill choices. Start caches HP, max HP and accuracy from PlayerPrefs, and
 * each skill button applies and saves one change, then sets ReturnLevel. The next Update loads the
 * map scene and resets DailyCost to 0.
 */
using UnityEngine;
using System.Collections;

public class SkillUI : MonoBehaviour {
	
	private int PlayerMaxHP;
	private int PlayerHP;
	private int PlayerAcc;
	private bool ReturnLevel = false;
	
	// Timer to determine how long the text will be there.
	private bool Timer = false;
	
	[SerializeField]
	private GameObject Skill1;
	// Use this for initialization
	void Start () {
		PlayerMaxHP = PlayerPrefs.GetInt ("PlayerMaxHP");
		PlayerHP = PlayerPrefs.GetInt ("PlayerHP");
		PlayerAcc = PlayerPrefs.GetInt ("PlayerAcc");
	}
	
	public void Toughness()
	{
		// Both values rise together, so 80/100 becomes 130/150 and the gap to max is unchanged.
		PlayerMaxHP += 50;
		PlayerHP += 50;
		PlayerPrefs.SetInt("PlayerMaxHP", PlayerMaxHP);
		PlayerPrefs.SetInt("PlayerHP", PlayerHP);

		ReturnLevel = true;
	}
	public void Sharpshooter()
	{
		PlayerAcc += 10;
		PlayerPrefs.SetInt("PlayerAcc", PlayerAcc);

		ReturnLevel = true;
	}

	public void Survivalist()
	{
		// Survivalist, Scavenger and RifleMod only store a flag of 1 for other code to read.
		PlayerPrefs.SetInt("SkillRecovery", 1);
		ReturnLevel = true;
	}

	public void Scavenger()
	{
		PlayerPrefs.SetInt("SkillScavenger", 1);
		ReturnLevel = true;
	}

	public void RifleMod ()
	{
		PlayerPrefs.SetInt("RifleMod", 1);
		ReturnLevel = true;
	}
	
	IEnumerator TimeFunc()
	{
		yield return new WaitForSeconds(0.3f);
		Timer = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!Timer)
		{
			Timer = true;
			StartCoroutine(TimeFunc());
		}
		
		if (ReturnLevel)
		{
			Application.LoadLevel("MapUI");
			PlayerPrefs.SetInt("DailyCost", 0);
		}
	}
}
