/// <summary>
/// Saved game data in SystemsPart.prt, read and written by SaveLoad_Scr.
/// </summary>
[System.Serializable]
public class Tutorial_Manager {

	public int day;
	public string nowMap;
	public int bestScore;
	public int vidAmnt;
	public int vid_Max;

	/// <summary>
	/// Lets the formatter that reads SystemsPart.prt build this class only; any other type named in
	/// the file is refused with a SerializationException.
	/// </summary>
	public sealed class Binder : System.Runtime.Serialization.SerializationBinder {

		public override System.Type BindToType(string assemblyName, string typeName) {
			if(typeName == typeof(Tutorial_Manager).FullName) { return typeof(Tutorial_Manager); }
			throw new System.Runtime.Serialization.SerializationException("Not a saved game: " + typeName);
		}
	}
}
