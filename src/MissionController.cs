/*
 * Tracks wave progress by counting active objects tagged "Enemy" every frame and mapping that
 * count onto rows of alive and killed icons for the current wave. missionCount runs from 1 to 4,
 * with icon rows for 3, 5, 7 and 10 enemies. When the wave of mission 1, 2 or 3 reaches zero, the
 * switch at the end activates the next enemy group, sets the matching GamePlayCanvasUIManager
 * timer flag and advances the count. InputControl is the shared flag that GamePlayCanvasUIManager
 * and Pause_Menu read and write to enable or block gun input. All static state is reset in Start
 * because statics keep their values across scene reloads.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {
	
	/// <summary>
	/// Set true in Start, cleared by GamePlayCanvasUIManager when the mission ends or pauses, and
	/// set back by Pause_Menu's buttons.
	/// </summary>
	public static bool InputControl;

	/// <summary>
	/// Start fills this only when it is null, but Update replaces it every frame.
	/// </summary>
	GameObject[] enemies;
	public GameObject enemies_5;
	public GameObject enemies_7;
	public GameObject enemies_10;

	/// <summary>
	/// Per-wave completion flags; isMission1Complete is also cleared by GamePlayCanvasUIManager's
	/// loss branch.
	/// </summary>
	public static bool isMission1Complete,isMission2Complete,isMission3Complete,isMission4Complete;
	public static bool isMission2,isMission3,isMission4;
	/// <summary>
	/// The current wave. Only the switch at the end of Update increments it, and it never goes past
	/// 4 because there is no case 4.
	/// </summary>
	public static int missionCount ;
	
	
	public GameObject M1,M2,M3,M4;
	public GameObject enemyImg1,enemyImg2,enemyImg3;
	public GameObject enemykilImg1,enemykilImg2,enemykilImg3;
	
	public GameObject enemy5Img1,enemy5Img2,enemy5Img3,enemy5Img4,enemy5Img5;
	public GameObject enemy5kilImg1,enemy5kilImg2,enemy5kilImg3,enemy5kilImg4,enemy5kilImg5;
	
	public GameObject enemy7Img1,enemy7Img2,enemy7Img3,enemy7Img4,enemy7Img5,enemy7Img6,enemy7Img7;
	public GameObject enemy7kilImg1,enemy7kilImg2,enemy7kilImg3,enemy7kilImg4,enemy7kilImg5,enemy7kilImg6,enemy7kilImg7;
	
	public GameObject enemy10Img1,enemy10Img2,enemy10Img3,enemy10Img4,enemy10Img5,enemy10Img6,enemy10Img7,enemy10Img8,enemy10Img9,enemy10Img10;
	public GameObject enemy10kilImg1,enemy10kilImg2,enemy10kilImg3,enemy10kilImg4,enemy10kilImg5,enemy10kilImg6,enemy10kilImg7,enemy10kilImg8,enemy10kilImg9,enemy10kilImg10;
	
	

	void Start () {

		if (enemies == null) {
			enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		}
		enemies_5.SetActive (false);
		enemies_7.SetActive (false);
		enemies_10.SetActive (false);


		isMission2 = false;
		isMission3 = false;
		isMission4 = false;

		missionCount = 1;
		isMission1Complete = false;
		isMission2Complete = false;
		isMission3Complete = false;
		isMission4Complete = false;


		M1.SetActive (false);
		M2.SetActive (false);
		M3.SetActive (false);
		M4.SetActive (false);
		InputControl = true;


		
	} //start
	
	// Update is called once per frame
	void Update () {
		// FindGameObjectsWithTag returns only active objects, so enemies inside the still inactive
		// enemies_5, enemies_7 and enemies_10 groups are not counted until the switch activates
		// them.
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		int enemiesCount = enemies.Length;
		print ("enemies:"+enemiesCount);
		
		
		// The three-enemy row only appears once fewer than 4 enemies remain. Every killed icon is
		// turned off and the right ones turned on again within the same frame, so only the final
		// state is drawn.
		if (enemiesCount <4 && missionCount == 1)
		{
			
			M1.SetActive(true);
			
			enemykilImg1.SetActive(false);
			enemykilImg2.SetActive(false);
			enemykilImg3.SetActive(false);
			
			
			// Counting down from slot 3: with a count of 2, enemyImg1 and enemyImg2 are turned on
			// along with enemykilImg3.
			if(enemiesCount ==3)
			{
				enemyImg1.SetActive(true);
				enemyImg2. SetActive(true);
				enemyImg3.SetActive(true);
				
			}
			
			if(enemiesCount ==2)
			{
				enemyImg1.SetActive(true);
				enemyImg2. SetActive(true);
				enemykilImg3.SetActive(true);
				
			}
			
			if(enemiesCount ==1)
			{
				enemyImg1.SetActive(true);
				enemykilImg2. SetActive(true);
				enemykilImg3.SetActive(true);
				
			}
			
			// At zero all three killed icons show; the switch below advances missionCount in this
			// same frame, so this block does not run again.
			if(enemiesCount ==0)
			{
				isMission1Complete = true;
				
				
				enemykilImg1.SetActive(true);
				enemykilImg2. SetActive(true);
				enemykilImg3.SetActive(true);
			}
			
		} // mission 1 check
		
		
		
		// Same pattern for the five-enemy wave: M1 is hidden, M2 shown, and each enemy fewer turns
		// on one more killed icon counted down from slot 5. For counts 3 to 1, some slots use the
		// enemyImg and enemykilImg objects of the three-enemy row rather than the enemy5 ones.
		if (enemiesCount <6 && missionCount == 2)
		{
			
			M1.SetActive(false);
			M2.SetActive(true);
			
			enemy5kilImg1.SetActive(false);
			enemy5kilImg2.SetActive(false);
			enemy5kilImg3.SetActive(false);
			enemy5kilImg4.SetActive(false);
			enemy5kilImg5.SetActive(false);
			
			if(enemiesCount ==5)
			{
				enemy5Img1.SetActive(true);
				enemy5Img2. SetActive(true);
				enemy5Img3.SetActive(true);
				enemy5Img4.SetActive(true);
				enemy5Img5.SetActive(true);
			}
			
			// With a count of 4, enemy5Img1 to enemy5Img4 stay on and enemy5kilImg5 is turned on.
			if(enemiesCount ==4)
			{
				
				enemy5Img1.SetActive(true);
				enemy5Img2. SetActive(true);
				enemy5Img3.SetActive(true);
				enemy5Img4.SetActive(true);
				enemy5kilImg5.SetActive(true);
			}
			if(enemiesCount ==3)
			{
				enemyImg1.SetActive(true);
				enemykilImg2. SetActive(true);
				enemykilImg3.SetActive(true);
				enemy5kilImg4.SetActive(true);
				enemy5kilImg5.SetActive(true);
			}
			
			if(enemiesCount ==2)
			{
				enemyImg1.SetActive(true);
				enemykilImg2. SetActive(true);
				enemy5kilImg3.SetActive(true);
				enemy5kilImg4.SetActive(true);
				enemy5kilImg5.SetActive(true);
			}
			
			if(enemiesCount ==1)
			{
				enemyImg1.SetActive(true);
				enemy5kilImg2. SetActive(true);
				enemy5kilImg3.SetActive(true);
				enemy5kilImg4.SetActive(true);
				enemy5kilImg5.SetActive(true);
			}
			
			if(enemiesCount ==0)
			{
				isMission2Complete = true;
				
				enemy5kilImg1.SetActive(true);
				enemy5kilImg2. SetActive(true);
				enemy5kilImg3.SetActive(true);
				enemy5kilImg4.SetActive(true);
				enemy5kilImg5.SetActive(true);
			}
			
		} //mission 2 check
		
		// Seven-enemy wave, shown below 8 enemies with M3 replacing M1 and M2. A count of k keeps
		// enemy7Img1 to k and turns on killed icons k+1 to 7; for example, 5 shows killed icons 6
		// and 7.
		if (enemiesCount <8 && missionCount == 3)
		{
			
			M1.SetActive(false);
			M2.SetActive(false);
			M3.SetActive(true);
			
			enemy7kilImg1.SetActive(false);
			enemy7kilImg2.SetActive(false);
			enemy7kilImg3.SetActive(false);
			enemy7kilImg4.SetActive(false);
			enemy7kilImg5.SetActive(false);
			enemy7kilImg6.SetActive(false);
			enemy7kilImg7.SetActive(false);
			
			if(enemiesCount ==7)
			{
				enemy7Img1.SetActive(true);
				enemy7Img2. SetActive(true);
				enemy7Img3.SetActive(true);
				enemy7Img4.SetActive(true);
				enemy7Img5.SetActive(true);
				enemy7Img6.SetActive(true);
				enemy7Img7.SetActive(true);
			}
			
			if(enemiesCount ==6)
			{
				
				enemy7Img1.SetActive(true);
				enemy7Img2. SetActive(true);
				enemy7Img3.SetActive(true);
				enemy7Img4.SetActive(true);
				enemy7Img5.SetActive(true);
				enemy7Img6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
			if(enemiesCount ==5)
			{
				enemy7Img1.SetActive(true);
				enemy7Img2.SetActive(true);
				enemy7Img3.SetActive(true);
				enemy7Img4.SetActive(true);
				enemy7Img5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
			if(enemiesCount ==4)
			{
				enemy7Img1.SetActive(true);
				enemy7Img2. SetActive(true);
				enemy7Img3.SetActive(true);
				enemy7Img4.SetActive(true);
				enemy7kilImg5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			if(enemiesCount ==3)
			{
				enemy7Img1.SetActive(true);
				enemy7Img2. SetActive(true);
				enemy7Img3.SetActive(true);
				enemy7kilImg4.SetActive(true);
				enemy7kilImg5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
			if(enemiesCount ==2)
			{
				enemy7Img1.SetActive(true);
				enemy7Img2. SetActive(true);
				enemy7kilImg3.SetActive(true);
				enemy7kilImg4.SetActive(true);
				enemy7kilImg5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
			if(enemiesCount ==1)
			{
				enemy7Img1.SetActive(true);
				enemy7kilImg2. SetActive(true);
				enemy7kilImg3.SetActive(true);
				enemy7kilImg4.SetActive(true);
				enemy7kilImg5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
			if(enemiesCount ==0)
			{
				// Completion flag for this wave; the switch below advances missionCount in the
				// same frame.
				isMission3Complete = true;
				
				enemy7kilImg1.SetActive(true);
				enemy7kilImg2. SetActive(true);
				enemy7kilImg3.SetActive(true);
				enemy7kilImg4.SetActive(true);
				enemy7kilImg5.SetActive(true);
				enemy7kilImg6.SetActive(true);
				enemy7kilImg7.SetActive(true);
			}
			
		} // mission 3 check
		
		
		
		
		
		// Ten-enemy wave, shown below 11 enemies. A count of k keeps enemy10Img1 to k and marks
		// k+1 to 10 killed, so 3 shows killed icons 4 to 10.
		if (enemiesCount <11 && missionCount == 4)
		{
			
			M1.SetActive(false);
			M2.SetActive(false);
			M3.SetActive(false);
			M4.SetActive(true);
			
			enemy10kilImg1.SetActive(false);
			enemy10kilImg2.SetActive(false);
			enemy10kilImg3.SetActive(false);
			enemy10kilImg4.SetActive(false);
			enemy10kilImg5.SetActive(false);
			enemy10kilImg6.SetActive(false);
			enemy10kilImg7.SetActive(false);
			enemy10kilImg8.SetActive(false);
			enemy10kilImg9.SetActive(false);
			enemy10kilImg10.SetActive(false);
			
			if(enemiesCount ==10)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10Img6.SetActive(true);
				enemy10Img7.SetActive(true);
				enemy10Img8.SetActive(true);
				enemy10Img9.SetActive(true);
				enemy10Img10.SetActive(true);
			}
			
			if(enemiesCount ==9)
			{
				
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10Img6.SetActive(true);
				enemy10Img7.SetActive(true);
				enemy10Img8.SetActive(true);
				enemy10Img9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==8)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2.SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10Img6.SetActive(true);
				enemy10Img7.SetActive(true);
				enemy10Img8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==7)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10Img6.SetActive(true);
				enemy10Img7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			if(enemiesCount ==6)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10Img6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==5)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10Img5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==4)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2.SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10Img4.SetActive(true);
				enemy10kilImg5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==3)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10Img3.SetActive(true);
				enemy10kilImg4.SetActive(true);
				enemy10kilImg5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==2)
			{
				enemy10Img1.SetActive(true);
				enemy10Img2. SetActive(true);
				enemy10kilImg3.SetActive(true);
				enemy10kilImg4.SetActive(true);
				enemy10kilImg5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==1)
			{
				enemy10Img1.SetActive(true);
				enemy10kilImg2. SetActive(true);
				enemy10kilImg3.SetActive(true);
				enemy10kilImg4.SetActive(true);
				enemy10kilImg5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
			if(enemiesCount ==0)
			{
				// No switch case follows for mission 4, so this flag stays set and missionCount
				// stays at 4.
				isMission4Complete = true;
				
				enemy10kilImg1.SetActive(true);
				enemy10kilImg2. SetActive(true);
				enemy10kilImg3.SetActive(true);
				enemy10kilImg4.SetActive(true);
				enemy10kilImg5.SetActive(true);
				enemy10kilImg6.SetActive(true);
				enemy10kilImg7.SetActive(true);
				enemy10kilImg8.SetActive(true);
				enemy10kilImg9.SetActive(true);
				enemy10kilImg10.SetActive(true);
			}
			
		} // mission 4 check
		
		// Runs after the icon blocks, so at zero the current wave's killed icons are drawn before
		// missionCount moves on, and the next wave's block takes over from the next frame.
		switch (missionCount) {
			
		case 1:
			if (enemiesCount == 0) {
				EnemyInteligence.GetIntelligent = false;
				// If the group's children are tagged Enemy, they enter next frame's count, which
				// lifts it above zero so this case does not repeat.
				enemies_5.SetActive(true);
				// GamePlayCanvasUIManager.Update treats timer2 together with isMission1Complete as
				// the level being won, so clearing the first wave already ends the level there.
				GamePlayCanvasUIManager.timer2 = true;
				isMission1Complete = true;
				missionCount++;
			}
			break;
			
		case 2:
			if (enemiesCount == 0)
			{
				EnemyInteligence.GetIntelligent = false;
				enemies_7.SetActive(true);
				GamePlayCanvasUIManager.timer3 = true;
				isMission2Complete = true;
				missionCount++;
			}
			break;
			
		case 3:
			if(enemiesCount == 0)
			{
				EnemyInteligence.GetIntelligent = false;
				enemies_10.SetActive(true);
				GamePlayCanvasUIManager.timer4 = true;
				isMission3Complete = true;
				missionCount++;
			}
			break;
			
		}
		
	} // main
	
} //class
