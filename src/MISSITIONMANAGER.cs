/*
 * Sets up and judges one mission of a shooting level, picked by the static missionnumber. Start
 * moves the player to that mission's spawn point and destroys the enemy groups that belong to
 * other missions. Update then compares static counters (kills, shots fired, a headshot flag)
 * against that mission's thresholds every frame. When a result is reached it disables the GUI and
 * starts a coroutine. After a delay, the coroutine shows the pass or fail panel, and a pass also
 * raises the stored count of unlocked levels.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The component needs these Inspector references: player, the three panels, playerpositions with
/// at least missionnumber entries, and level9helicopter for mission 9. An empty enemy array simply
/// skips its loop.
/// </summary>
public class MISSITIONMANAGER : MonoBehaviour {
		/// <summary>
		/// Read only by the mission 1 check in Update. Because it is static, one value is shared by
		/// every instance and is kept across scene loads.
		/// </summary>
		public static bool headshot;
		
		#region Mission 1
		/// <summary>
		/// Static kill count that Update compares against each mission's threshold. This class only
		/// reads it, so the code that increments it also decides when it starts again from zero.
		/// </summary>
		public static int enemykilled;
		/// <summary>
		/// Static shot count. Mission 2 uses it as a trigger, and missions 4 to 7 use it as a
		/// limit. It is only read here.
		/// </summary>
		public static int bulletfired;
		public bool flag;
		#endregion
		
		/// <summary>
		/// Static, so it keeps its value across scene loads. Start and Update branch on it, and
		/// Start reads playerpositions[missionnumber - 1]: mission 1 uses index 0 and mission 10
		/// uses index 9.
		/// </summary>
		public static int missionnumber = 1;
		/// <summary>
		/// Spawn transforms in mission order. Start copies both position and rotation from the
		/// selected entry onto the player.
		/// </summary>
		public GameObject[] playerpositions;
		/// <summary>
		/// Each enemieslevelN array lists enemies for mission N. Start destroys the parent of every
		/// listed enemy, so the whole parent object and anything grouped under it is removed, not
		/// only the entry itself.
		/// </summary>
		public GameObject[] enemieslevel1;
		public GameObject[] enemieslevel2;
		public GameObject[] enemieslevel3;
		public GameObject[] enemieslevel4;
		public GameObject[] enemieslevel5;
		public GameObject[] enemieslevel6;
		public GameObject[] enemieslevel7;
		public GameObject[] enemieslevel8;
		public GameObject[] enemieslevel9;
		public GameObject[] enemieslevel10;
		public GameObject player;
		public dfPanel mainpanel;
		public dfPanel missionpasspanel;
		public dfPanel missionfailpanel;
		
		#region level 9
		/// <summary>
		/// Activated by the mission 9 branch of Update once two enemies are dead.
		/// </summary>
		public GameObject level9helicopter;
		#endregion
		
		private bool isintloaded = false;
		
		// Use this for initialization
		void Start () {
			print("show interstitial");
			
			// Mission 1 keeps the groups of levels 1, 2 and 8 and destroys the other seven.
			if(missionnumber== 1){
				player.transform.position = playerpositions[0].transform.position;
                player.transform.rotation = playerpositions[0].transform.rotation;
				
				// Unity's Destroy takes effect at the end of the frame, so the arrays still hold
				// references to these enemies for the rest of Start.
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
			}
			
			// Mission 2 keeps only the level 2 group. It sends those enemies into hiding before
			// removing every other group.
			if(missionnumber== 2){
				player.transform.position = playerpositions[1].transform.position;
                player.transform.rotation = playerpositions[1].transform.rotation;
				foreach(GameObject e in enemieslevel2)
        		{
					// The status is set before the move, so the enemy starts in the hiding state
					// at its new spot. Every level 2 enemy's parent needs a child named
					// "hidingpoint"; otherwise FindChild returns null and reading its position
					// throws.
					e.GetComponent<NWEEMENYAI>().cruttentStatus = NWEEMENYAI.Status.hiding;
           		 	e.transform.position = e.transform.parent.FindChild("hidingpoint").position;
        		}
				
				// Level 1 and level 8 groups are both removed for mission 2, together with levels
				// 3 to 10 below.
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// From mission 3 on, each branch keeps only its own level's group and destroys the
			// other nine. For example, mission 3 destroys levels 1, 2 and 4 to 10.
			if(missionnumber==3){
				// Spawn index is always missionnumber minus one: here 3 gives index 2.
				player.transform.position = playerpositions[2].transform.position;
                player.transform.rotation = playerpositions[2].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 4 spawns at playerpositions[3]; only the level 4 enemies survive.
			if(missionnumber==4){
				player.transform.position = playerpositions[3].transform.position;
                player.transform.rotation = playerpositions[3].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 5 spawns at playerpositions[4]; only the level 5 enemies survive.
			if(missionnumber==5){
				player.transform.position = playerpositions[4].transform.position;
                player.transform.rotation = playerpositions[4].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 6 spawns at playerpositions[5]; only the level 6 enemies survive.
			if(missionnumber==6){
				player.transform.position = playerpositions[5].transform.position;
                player.transform.rotation = playerpositions[5].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 7 spawns at playerpositions[6]; only the level 7 enemies survive.
			if(missionnumber==7){
				player.transform.position = playerpositions[6].transform.position;
                player.transform.rotation = playerpositions[6].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 8 spawns at playerpositions[7]; only the level 8 enemies survive.
			if(missionnumber==8){
				player.transform.position = playerpositions[7].transform.position;
                player.transform.rotation = playerpositions[7].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 9 spawns at playerpositions[8]; only the level 9 enemies survive, alongside
			// the helicopter object, which Update activates later.
			if(missionnumber==9){
				player.transform.position = playerpositions[8].transform.position;
                player.transform.rotation = playerpositions[8].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel10)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
			
			// Mission 10 spawns at playerpositions[9]. Levels 1 to 9 are destroyed, so only the
			// level 10 group remains.
			if(missionnumber==10){
				player.transform.position = playerpositions[9].transform.position;
                player.transform.rotation = playerpositions[9].transform.rotation;
				foreach(GameObject e in enemieslevel1)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel2)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel3)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel4)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel5)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel6)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel7)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel8)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
				
				foreach(GameObject e in enemieslevel9)
        		{
           		 	Destroy(e.transform.parent.gameObject);
        		}
			}
		}
		
		/// <summary>
		/// Disables the GUI at once, then waits delaytime seconds of scaled time before recording
		/// progress and switching panels. WaitForSeconds follows Time.timeScale, so the wait only
		/// ends while time is running.
		/// </summary>
		IEnumerator missionpassdelay(float delaytime){		
			
			Gamemanager.guienabled = false;
			yield return new WaitForSeconds(delaytime);
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first pass stores 1 and the
			// next stores 2. Each coroutine that finishes adds one, whichever mission was passed.
			PlayerPrefs.SetInt("levelunlocked",PlayerPrefs.GetInt("levelunlocked")+1);
			// Missions 1, 3 and 10 freeze gameplay by setting timeScale to 0. Other missions keep
			// running behind the pass panel.
			if(missionnumber==1||missionnumber==3||missionnumber==10){
				Time.timeScale = 0;
			}
			// Activating the pass panel while deactivating the fail and main panels leaves exactly
			// one result panel showing, even if a fail coroutine switched panels earlier.
			missionpasspanel.gameObject.SetActive(true);
			missionfailpanel.gameObject.SetActive(false);
			mainpanel.gameObject.SetActive(false);
				
			print ("game Winner");
		}
		
		/// <summary>
		/// Same GUI and delay pattern as missionpassdelay, but it neither unlocks a level nor
		/// changes timeScale.
		/// </summary>
		IEnumerator missionfaildelay(float delaytime){		
			
			Gamemanager.guienabled = false;
			yield return new WaitForSeconds(delaytime);
			// The fail panel is shown and the pass and main panels are hidden, mirroring the pass
			// coroutine.
			missionfailpanel.gameObject.SetActive(true);
			missionpasspanel.gameObject.SetActive(false);
			mainpanel.gameObject.SetActive(false);
				
			print ("Game is over" );
		}
		
		// Update is called once per frame
		void Update () {
			//Mission1
			if(missionnumber==1 && GameObject.FindGameObjectWithTag("Bullet")!= null){
				
			// Checked once any object tagged "Bullet" exists in the scene. A pass needs both the
			// headshot flag and at least one kill. A headshot with 0 kills fails, and so does any
			// shot without the headshot flag.
			if(headshot== true){
				if(enemykilled>=1){
					
					
					Debug.Log("Mission 1 pass");
					Gamemanager.guienabled= false;
					StartCoroutine(missionpassdelay(2));
				}
				else{
					
					
					Debug.Log("mission 1 fail");
					Gamemanager.guienabled= false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			else{
					Debug.Log("mission 1 fail");
					Gamemanager.guienabled= false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			//Mission2
			if(missionnumber==2 && bulletfired>=2){
				// Mission 2 waits until two shots have been fired, then judges: 2 shots with 2
				// kills passes, while 2 shots with 1 kill fails.
				if(enemykilled>=2){
					Debug.Log("Mission 2  pass");
					Gamemanager.guienabled= false;
					StartCoroutine(missionpassdelay(2));
				}
				else{
					Debug.Log("mission 2 fail");
					Gamemanager.guienabled= false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			//Mission4
			if(missionnumber==4){
				// Mission 4 passes with 2 kills within 3 shots and fails only when more than 3
				// shots have produced fewer than 2 kills. Two kills reached on the fourth shot
				// meet neither condition, so no coroutine starts.
				if(enemykilled>=2 &&  bulletfired<=3){
					Debug.Log("Mission 4  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
				if(enemykilled<2 && bulletfired>3){
					Debug.Log("mission 4 fail");
					Gamemanager.guienabled=false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			//Mission5
			if(missionnumber==5){
				// Mission 5 uses the same pattern with 3 kills: 3 kills in 3 shots passes, while 2
				// kills after 4 shots fails.
				if(enemykilled>=3 &&  bulletfired<=3){
					Debug.Log("Mission 5  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
				if(enemykilled<3 &&  bulletfired>3){
					Debug.Log("mission 5 fail");
					Gamemanager.guienabled=false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			
			//Mission6
			if(missionnumber==6){
				// Mission 6 is the tightest limit: 2 kills within 2 shots passes, while fewer than
				// 2 kills after a third shot fails.
				if(enemykilled>=2 && bulletfired<=2){
					Debug.Log("Mission 6  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
				if(enemykilled<2 && bulletfired>2){
					Debug.Log("mission 6 fail");
					Gamemanager.guienabled=false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			//Mission7
			if(missionnumber==7){
				// Mission 7 uses 3 kills within 3 shots to pass, and fails once a fourth shot is
				// fired with fewer than 3 kills.
				if(enemykilled>=3 && bulletfired <=3){
					Debug.Log("Mission 7  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
				if(enemykilled<3 && bulletfired >3){
					Debug.Log("mission 7 fail");
					Gamemanager.guienabled=false;
					StartCoroutine(missionfaildelay(2));
				}
			}
			
			//Mission8
			if(missionnumber==8){
				// Mission 8 only passes, on the fourth kill. This method sets no shot limit and
				// has no fail branch for it.
				if(enemykilled>=4){
					Debug.Log("Mission 8  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
			}
			
			//Mission9
			if(missionnumber==9 ){
				// Re-activated every frame from the second kill on; calling SetActive(true) on an
				// already active object changes nothing.
				if(enemykilled>=2)
					level9helicopter.SetActive(true);
				// Mission 9 passes at 6 kills, with no shot limit; the helicopter stage begins
				// partway there, at 2 kills.
				if(enemykilled>=6){
					Debug.Log("Mission 9  pass");
					Gamemanager.guienabled=false;
					StartCoroutine(missionpassdelay(2));
				}
				
				
			}

			
			
		}
	}
