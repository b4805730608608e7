using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video for a paid continue and tells PlayerManager on the same object whether
/// it was watched to the end.
/// </summary>
public class Video_Scr : MonoBehaviour {

	public void ShowRewardedAd() {

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}

	void HandleShowResult(ShowResult result) {

		// A skipped video counts as failed, so the continue is not given.
		if(result == ShowResult.Finished) {
			GetComponent<PlayerManager>().VideoShown();
		}else {
			GetComponent<PlayerManager>().VideoFailed();
		}
	}
}
