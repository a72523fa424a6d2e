/*
 * Looks up a level's row in a text sheet of newline-separated rows with ';'-separated fields,
 * matching the first field against the level name minus its "level" prefix.
 */
using UnityEngine;

public class ScoreSheetController : MonoBehaviour {
	public TextAsset scoreSheet;
	private string[] sheetRows;
	
	public void Start () {
		if(!scoreSheet) {
			Debug.LogError("Score sheet is missing on gameobject in rootScene!");
		}
		
		sheetRows = scoreSheet.text.Split('\n');
	}

	public string[] GetLevelScoreSheet(string level)
	{
		level = level.Substring("level".Length); //Remove "level" so "level01" etc. becomes "01"
		
		// The final split element is never compared, so the sheet's last line is skipped; null
		// means no row matched.
		for(int i = 0; i < sheetRows.Length - 1; i++) {
			string[] row = sheetRows[i].Split(';');
		
			if(row[0] == level) {
				return row;
			}
		}
		
		return null;
	}
}
