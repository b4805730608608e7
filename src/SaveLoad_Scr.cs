using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the round, current map, best round and free continues, loaded in Awake from SystemsPart.prt
/// and written back by Save. Without the file, or with one that holds no saved game, it starts on
/// round 1 of "Map_1".
/// </summary>
public class SaveLoad_Scr : MonoBehaviour {

	public int day;
	public string nowMap;
	public int bestScore;
	public int vidAmnt;
	public int vid_Max;

	void Awake() {

		Tutorial_Manager data = null;
		if(File.Exists(Application.persistentDataPath + "/SystemsPart.prt")) {

			BinaryFormatter bFormat = new BinaryFormatter();
			bFormat.Binder = new Tutorial_Manager.Binder();
			FileStream fStream = File.Open(Application.persistentDataPath + "/SystemsPart.prt", FileMode.Open);
			try { data = bFormat.Deserialize(fStream) as Tutorial_Manager; } catch (SerializationException) { } finally { fStream.Close(); }
		}

		if(data != null) {

			day = data.day;
			nowMap = data.nowMap;
			bestScore = data.bestScore;
			vidAmnt = data.vidAmnt;
			vid_Max = data.vid_Max;

		}else {

			day = 1;
			nowMap = "Map_1";
			bestScore = 1;
			// Three free continues, then one through an ad.
			vid_Max = 3;
			vidAmnt = vid_Max;
		}
	}

	public void Save() {

		BinaryFormatter bFormat = new BinaryFormatter();
		FileStream fStream = File.Create(Application.persistentDataPath + "/SystemsPart.prt");

		Tutorial_Manager data = new Tutorial_Manager();
		data.day = day;
		data.nowMap = nowMap;
		data.bestScore = bestScore;
		data.vidAmnt = vidAmnt;
		data.vid_Max = vid_Max;

		bFormat.Serialize(fStream, data);
		fStream.Close();
	}
}
