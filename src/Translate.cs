using System.Collections.Generic;
using UnityEngine;

public class Translate : MonoBehaviour
{
	static Font fontBold;
	static Material fontBoldMat;
	static Font fontBook;
	static Material fontBookMat;
	static TextMesh textMesh;

	
	// This will be loaded on the first translation request.
	private static Dictionary<string, string> translations = null;

	public void Start()
	{
		textMesh = gameObject.GetComponent<TextMesh>();
		textMesh.text = TranslateString (textMesh.text);
		ChangeFont (renderer, textMesh);
	}

	/// <summary>
	/// Restores the line breaks that Hashify stored as '#', for example "Tap#here" becomes "Tap"
	/// and "here" on two lines.
	/// </summary>
	private static string DeHashify(string text)
	{
		return text.Replace ("#", "\n");
	}

	/// <summary>
	/// Keys in the language file cannot hold real line breaks because the file is split on '\n'.
	/// This removes '\r' first so CRLF text gives the same key as LF text.
	/// </summary>
	private static string Hashify(string text)
	{
		text = text.Replace ("\r", string.Empty);
		return text.Replace ("\n", "#");
	}

	private static void InitializeFont()
	{

		fontBold = (Font) Resources.Load(Game.fontBoldName);
		fontBoldMat = (Material) Resources.Load(Game.fontBoldMatName);
		fontBook = (Font) Resources.Load(Game.fontBookName);
		fontBookMat = (Material) Resources.Load(Game.fontBookMatName);
	}
	
	// This function initializes the dictionary from the CSV file. 
	private static void InitializeDictionary()
	{
		translations = new Dictionary<string, string>();
		// Without a "Language" resource the dictionary stays empty, and every lookup then returns
		// its input.
		TextAsset	data = (TextAsset) Resources.Load("Language");
		if (data==null)
		{
			return;
		}
		string[]	lines = data.text.Split('\n'); // split file into a line-array
		
		// Parsing the top mesasge that indicates which columns indicates which language
		string[]	catNames = lines[0].Split(';'); // split line into a category-array
		int languageColumn;
		// The header must contain an "English" column. Rows are then read at that column index.
		for (languageColumn = 0; languageColumn < catNames.Length; languageColumn++) {
			if (catNames[languageColumn].Trim() == "English") {
				break;
			}
		}

		// Iterate and parse each line while adding it to the translation dictionary
		for( int i = 1; i < lines.Length-1; ++i ) {
			var matches = lines[i].Split(';');
			// Dictionary.Add throws on a repeated key, so each key may appear only once in the
			// file.
			translations.Add(matches[0].Trim(), matches[languageColumn].Trim());
		}
	}

	private static void ChangeFont (Renderer renderer, TextMesh textMesh) {
	}
	
	public static string TranslateString(string text)
	{
		if (translations==null)
			InitializeDictionary();

		string msg = string.Empty;
		
		if (translations.TryGetValue(Hashify(text.Trim()), out msg))
		{
			msg = DeHashify(msg);
		}
		else
		{
			msg = string.Empty;
		}

		// A missing key or an empty translation falls back to the untrimmed original text.
		if (msg == string.Empty) {
			msg = text;
		}
		
		return msg;
	}
}
