/*
 * Wraps PlayerPrefs keys that hold save progress. A level's best time is stored under the level
 * name itself, and a positive value there also marks the level completed. Medals are 1 under
 * prefixed keys, "levelProgress"+digit counts completed levels per world, and "levelProgress100"
 * holds the highest unlocked world. SetLevelCompleted updates progress and calls UnlockNewWorld,
 * which records the newly unlocked world and logs it through Tracker. Level names must look like
 * "level<world>_<index>", with a one-digit world.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour {
	
	public static void IncreaseWarningShownCount()
	{
		// GetInt returns 0 for a missing key, so the first call stores 1.
		PlayerPrefs.SetInt("WarningShownCount", PlayerPrefs.GetInt("WarningShownCount")+1);
	}
	
	public static int GetWarningShownCount()
	{
		return PlayerPrefs.GetInt("WarningShownCount");
	}

	public static void SetPlasmaUnlockedPopupShown() {
		PlayerPrefs.SetInt("plasmaUnlockedPopupShown", 1);
	}
	
	public static bool GetPlasmaUlockedPopupShown() {
		if(PlayerPrefs.GetInt("plasmaUnlockedPopupShown") > 0) {
			return true;
		}
		
		return false;
	}

	public static void SetTimeScore(string levelName, float time)
	{
		// Keeps the lowest time: with 12.0 stored, 10.5 replaces it and 13.0 is ignored; the first
		// time is always stored.
		if(PlayerPrefs.HasKey(levelName)) {
			if(PlayerPrefs.GetFloat(levelName) > time) {
				PlayerPrefs.SetFloat(levelName, time);
			}
		} else {
			PlayerPrefs.SetFloat(levelName, time);
		}
	}
	
	public static float GetTimeScore(string levelName)
	{
		if(PlayerPrefs.HasKey(levelName)) {
			
			return PlayerPrefs.GetFloat(levelName);
		}
		// -1 means no time has been recorded for the level.
		return -1;
	}
	
	public static void SetHasTimeMedal(string levelName)
	{
		PlayerPrefs.SetInt("timeMedal"+levelName, 1);
	}
	
	public static bool GetHasTimeMedal(string levelName)
	{
		if(PlayerPrefs.GetInt("timeMedal"+levelName) > 0) {
			return true;
		}
		return false;
	}
	
	public static void SetHasMinJumpsMedal(string levelName)
	{
		PlayerPrefs.SetInt("jumpsMedal"+levelName, 1);
	}

	public static bool GetHasJumpsMedal(string levelName)
	{
		if(PlayerPrefs.GetInt("jumpsMedal"+levelName) > 0) {
			return true;
		}
		return false;
	}
	
	public static void SetHasMinRotateMedal(string levelName)
	{
		PlayerPrefs.SetInt("rotateMedal"+levelName, 1);
	}
	
	public static bool GetHasRotateMedal(string levelName)
	{
		if(PlayerPrefs.GetInt("rotateMedal"+levelName) > 0) {
			return true;
		}
		return false;
	}

	public static void UnlockNewWorld(int world) {
		// The value only ever rises, so repeat calls for a world already unlocked neither log nor
		// change the newly unlocked world.
		if(PlayerPrefs.GetInt("levelProgress100") < world) {
			PlayerPrefs.SetInt("levelProgress100", world);
			Tracker.LogEvent("Unlock world", "name", "world"+world);
			SetNewlyUnlockedWorld(world);
		}
	}
	
	public static void SetNewlyUnlockedWorld(int world){
		PlayerPrefs.SetInt("newlyUnlockedWorld", world);
	}
	
	public static int GetNewlyUnlockedWorld(){
		return PlayerPrefs.GetInt("newlyUnlockedWorld");
	}
	
	public static bool CurrentLevelHasBeenCompleted(string lvl) {
		// A missing key reads as 0, so only a positive stored time counts as completed.
		if(PlayerPrefs.GetFloat(lvl) > 0 ) {
			return true;
		} 
		return false;
	}
	
	//returns whether all regular levels are completed, and if so unlocks world 7.
	public static bool AllRegularLevelsHaveBeenCompleted() {
		bool AllLevelsHaveBeenCompleted = true;
		int numWorldsToCheck = 7;
		
		// Checks worlds 0 to 6 with nine levels each, so only levels 0 to 8 of world 0 are checked
		// here; break exits only the inner loop, but the flag stays false.
		for (int i=0;i<numWorldsToCheck;i++) {
			for(int j=0;j<9;j++)
			{
				if(!CurrentLevelHasBeenCompleted("level"+i+"_"+j))
				{
					AllLevelsHaveBeenCompleted = false;
					break;
				}
			}
		}
		
		if(AllLevelsHaveBeenCompleted){
			UnlockNewWorld(7);
		}
		
		return AllLevelsHaveBeenCompleted;
	}
	
	public static bool AllStarsHaveBeenEarnedAndCongratsNotShown() {
		// The flag is written the first time every medal is found, so after that this returns
		// false and the congratulations popup appears only once.
		if(PlayerPrefs.GetInt("allStarsEarned")==1) {
			return false; //if its shown already, we don't have to toggle congrats popup on for the first time
		}
		
		bool allStarsEarned = true;
		for(int i=0;i<9;i++) {//assumes 9 worlds
			// World 0 has 16 levels and the others 9, so 16 + 8×9 = 88 levels are checked.
			for(int j=0;j<(i==0?16:9);j++) {
				string levelName = "level" + i + "_" + j;
				if(!GetHasTimeMedal(levelName)||!GetHasJumpsMedal(levelName)||!GetHasRotateMedal(levelName)) {
					allStarsEarned= false;
					break;
				}
			}
		}
		if(allStarsEarned) {
			PlayerPrefs.SetInt("allStarsEarned", 1);
		}
		return allStarsEarned;
	}
	
	public static void SetAllLevelsCompleted() {
		for(int i=0;i<9;i++) {//assumes 9 worlds
			for(int j=0;j<(i==0?16:9);j++) {
				string levelName = "level" + i + "_" + j;
				//set these levels to be completed
				SetLevelCompleted(levelName, 5.1f);
			}
		}
		UnlockNewWorld(7);
		UnlockNewWorld(8);
	}
	
	//for the warning that says you don't have enough medals to unlock plasma challenges, so counts from world0 to world7.
	public static int NumStarsEarnedUpToWorldX(int WorldUpToWhichToCheck) {
		int numStarsEarned = 0;
		string levelName;
		// The bound is inclusive; for world 7 it counts 16 + 7×9 = 79 levels, up to 237 stars.
		for(int i=0;i<=WorldUpToWhichToCheck;i++) {//assumes 9 worlds
			for(int j=0;j<(i==0?16:9);j++) {
				levelName = "level" + i + "_" + j;
				if(GetHasTimeMedal(levelName)){
						numStarsEarned+=1;
				}
				if(GetHasJumpsMedal(levelName)){
						numStarsEarned+=1;
				}
				if(GetHasRotateMedal(levelName)){
						numStarsEarned+=1;
				}
			}
		}	
		return numStarsEarned;
	}
	
	public static int NumMissingStarsToUnlockPlasmaWorld() {
		int numToUnlockPlasmaWorld = 162;
		// With 150 stars earned this gives 12; with 200 it clamps to 0.
		int num = numToUnlockPlasmaWorld - NumStarsEarnedUpToWorldX(7);
		if(num<0){num=0;}
		
		return num;
	}
	
	public static void SetAllStarsHaveBeenEarned() {
		// This loop covers worlds 1 to 8. The loop after it covers world 0's 16 levels.
		for(int i=1;i<9;i++) {//assumes 9 worlds
			for(int j=0;j<9;j++) {
				string levelName = "level" + i + "_" + j;

					SetHasTimeMedal(levelName);
					SetHasMinRotateMedal(levelName);
					SetHasMinJumpsMedal(levelName);
	
			}
		}
		for(int i=0;i<16;i++){
			string levelName = "level" + 0 + "_" + i;
			SetHasTimeMedal(levelName);
			SetHasMinRotateMedal(levelName);
			SetHasMinJumpsMedal(levelName);
		}
	}

	public static bool SetLevelCompleted(string levelName, float time) {
		//unlock the next level
		bool unlockedNewWorld = false;
		
		if(!CurrentLevelHasBeenCompleted(levelName)) {
			
			// Takes the character after "level", so "level3_4" gives "3".
			string WorldNumber = levelName.Substring(5,1);
			
			// The completion check above means each level adds to its world's count only once.
			int levelCompleted = PlayerPrefs.GetInt("levelProgress"+WorldNumber);
			
			PlayerPrefs.SetInt("levelProgress"+WorldNumber, levelCompleted + 1);
			
			//the world is finished once its progress passes the threshold
			if( (WorldNumber=="0" && (levelCompleted+1) > 14) ||
				(WorldNumber!="0" && (levelCompleted+1) > 7)) {
				//unlock the next world
				int worldNumber = int.Parse(WorldNumber);
				// Only worlds 0 to 5 unlock the next world here; worlds 7 and 8 come from
				// AllRegularLevelsHaveBeenCompleted and SetAllLevelsCompleted.
				if(worldNumber < 6 && PlayerPrefs.GetInt("levelProgress100")<worldNumber+1) {
					UnlockNewWorld(worldNumber+1);	
					unlockedNewWorld = true;
				}
				
			}
		}
		// The time is offered on every call, even for completed levels, so the best time is kept.
		SetTimeScore(levelName, time);
		return unlockedNewWorld;
	}
	
	public static bool IsWorldUnlocked(int world) {
		// World 0 is always unlocked, because a missing key reads as 0.
		if(PlayerPrefs.GetInt("levelProgress100") < world) {
			return false;
		}
		return true;
	}
	
	public static void SetInitialLevelsCompleted(int world, int initialUnlockedLevels) {
		// Raises the count and never lowers it; 3 initial levels sets progress to at least 2.
		if(PlayerPrefs.GetInt("levelProgress"+world)<(initialUnlockedLevels-1)) {
			PlayerPrefs.SetInt("levelProgress"+world, (initialUnlockedLevels-1));
		}
	}
	
	public static int GetLevelCompleted(int currentWorld) {
		return PlayerPrefs.GetInt("levelProgress"+currentWorld);
	}
	
	public static void SetLastSelectedWorld(string world){
		// Parses the last character, so "world4" gives 4; a non-digit there throws.
		int worldNumber = int.Parse(world.Substring(world.Length-1,1));
		PlayerPrefs.SetInt("lastSelectedWorld", worldNumber);
		//should also reset/clear last selected level
		SetLastSelectedLevel(0);
	}
	
	public static string GetLastSelectedWorld(){
		int worldNumber = PlayerPrefs.GetInt("lastSelectedWorld");
		return "world"+worldNumber;
	}
	
	public static void SetLastSelectedLevel(int lvl){
		PlayerPrefs.SetInt("lastSelectedLevel", lvl);
	}
	
	public static bool IsLastSelectedLevel(int lvl){
		if(lvl==PlayerPrefs.GetInt("lastSelectedLevel")){
			return true;
		}
		return false;
	}
	
	public static void SetInt(string name, int value) {
		PlayerPrefs.SetInt(name, value);
	}

	public static void SetFloat(string name, float value) {
		PlayerPrefs.SetFloat(name, value);
	}

	public static void SetString(string name, string value) {
		PlayerPrefs.SetString(name, value);
	}
	
	/// <summary>
	/// The stored int is widened to float.
	/// </summary>
	public static float GetInt(string name) {
		return PlayerPrefs.GetInt(name);
	}
	
	public static float GetFloat(string name) {
		return PlayerPrefs.GetFloat(name);
	}
	
	public static string GetString(string name) {
		return PlayerPrefs.GetString(name);
	}
	
	public static void ResetGame(){
		// Every key is erased, including best times, medals and "gameStarted".
		PlayerPrefs.DeleteAll();
	}
	
	public static void SetGameHasStarted(){
		if(!PlayerPrefs.HasKey("gameStarted")){
			PlayerPrefs.SetInt("gameStarted", 1);
		}
	}
}
