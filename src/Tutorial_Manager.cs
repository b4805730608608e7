/// <summary>
/// Saved game data in SystemsPart.prt. SaveLoad_Scr writes it and MainMenu_Scr reads the day.
/// </summary>
[System.Serializable]
public class Tutorial_Manager {

	public int day;
	public string nowMap;
	public int bestScore;
	public int vidAmnt;
	public int vid_Max;
}
