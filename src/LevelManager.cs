/*
 * Drives the level-selection screen. Each frame it reads the Level1 to Level7 unlock flags from
 * PlayerPrefs, and for each flag equal to 1 it enables the matching button and hides that button's
 * first child. Each SelectLevel method stores its level number under Goto Level and loads the
 * Loading scene; the Loading class reads that key to choose which scene to load.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Entry i is unlocked by the key Level(i+1), so Update needs at least seven entries. Each
	/// entry's first child is hidden when it unlocks.
	/// </summary>
	public GameObject[] btns;
	void Start () {
	
	}
	void Update () {
		Debug.Log(PlayerPrefs.GetInt("Level1"));

		// GetInt returns 0 for a missing key, so a level stays locked until its flag is written as
		// 1. Nothing here locks a button again.
		if (PlayerPrefs.GetInt("Level1")==1) {
			btns[0].GetComponent<Button>().enabled=true;
			btns[0].transform.GetChild(0).gameObject.SetActive(false);
		} 

		if(PlayerPrefs.GetInt("Level2")==1){
			btns[1].GetComponent<Button>().enabled=true;
			btns[1].transform.GetChild(0).gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("Level3")==1){
			btns[2].GetComponent<Button>().enabled=true;
			btns[2].transform.GetChild(0).gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Level4")==1){
			btns[3].GetComponent<Button>().enabled=true;
			btns[3].transform.GetChild(0).gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("Level5")==1){
			btns[4].GetComponent<Button>().enabled=true;
			btns[4].transform.GetChild(0).gameObject.SetActive(false);
		}
			
		if(PlayerPrefs.GetInt("Level6")==1){
			btns[5].GetComponent<Button>().enabled=true;
			btns[5].transform.GetChild(0).gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Level7")==1){
			btns[6].GetComponent<Button>().enabled=true;
			btns[6].transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	public void SelectLevel1 () 
	{
		PlayerPrefs.SetInt("Goto Level",1);
		Application.LoadLevel("Loading");
	}

	public void SelectLevel2 ()
	{
		PlayerPrefs.SetInt("Goto Level",2);
		Application.LoadLevel("Loading");
	}
	public void SelectLevel3 ()
	{
		PlayerPrefs.SetInt("Goto Level",3);
		Application.LoadLevel("Loading");
	}
	public void SelectLevel4 ()
	{
		PlayerPrefs.SetInt("Goto Level",4);
		Application.LoadLevel("Loading");
	}
	public void SelectLevel5 ()
	{
		PlayerPrefs.SetInt("Goto Level",5);
		Application.LoadLevel("Loading");
	}
	public void SelectLevel6 ()
	{
		PlayerPrefs.SetInt("Goto Level",6);
		Application.LoadLevel("Loading");
	}
	public void SelectLevel7 ()
	{
		PlayerPrefs.SetInt("Goto Level",7);
		Application.LoadLevel("Loading");
	}
	/// <summary>
	/// Value 8 matches the last branch in Loading.Start, which loads sniper City9.
	/// </summary>
	public void SelectLevel8 ()
	{
		PlayerPrefs.SetInt("Goto Level",8);
		Application.LoadLevel("Loading");
	}
	public void Back()
	{
		Application.LoadLevel("MainMenu");
	}
}
