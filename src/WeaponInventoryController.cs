/*
 * Weapon choice screen with two guns, each shown by a pair of objects (Brown with BrownI, Black
 * with BlackI) toggled together. Proceed stores the active choice under the Gun key as 0 or 1,
 * sets changeposition to 1 and loads LevelSelection. Back hides this screen and shows the main
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponInventoryController : MonoBehaviour {
	public GameObject Brown;
	public GameObject Black;
	public GameObject BrownI;
	public GameObject BlackI;
	public GameObject MainMenuCanvas;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void RightLeft()
	{
		// If neither Brown nor Black is active, nothing is toggled.
		if(Brown.activeSelf){
			Brown.SetActive(false);
			Black.SetActive(true);
			BrownI.SetActive(false);
			BlackI.SetActive(true);
		}else if(Black.activeSelf){
			Brown.SetActive(true);
			Black.SetActive(false);
			BrownI.SetActive(true);
			BlackI.SetActive(false);
		}
	}

	public void Proceed()
	{
		// If neither gun is active, Gun keeps whatever value it had before.
		if (Brown.activeSelf) {
			PlayerPrefs.SetInt("Gun",0);
		}else if (Black.activeSelf) {
			PlayerPrefs.SetInt("Gun",1);
		}
		Application.LoadLevel("LevelSelection");
		PlayerPrefs.SetInt("changeposition", 1);
	}

	public void Back()
	{
		this.gameObject.SetActive(false);
		MainMenuCanvas.SetActive (true);
	}
}
