// Stand-in for the device store's more-games plug-in; the store is not rebuilt: Init prints that it opened.
using UnityEngine;

public class MoreGames
{
	public void Init() { Engine.Print("MoreGames: opened"); }
}
