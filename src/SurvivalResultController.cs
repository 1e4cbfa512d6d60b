/*
 * Handles the buttons of the survival result screen: return to the main menu, restart on a random
 * survival scene, or watch a rewarded video to continue. A restart counter kept in PlayerPrefs
 * shows a video ad on some restarts unless ads were removed. A finished rewarded video stores a
 * wave index one below the current wave and reloads the scene saved for restart. Ad state is
 * appended to a debug text on the scene manager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SurvivalResultController : MonoBehaviour {

    private SurvivalScene survivalSceneManager;

    void Start(){
        survivalSceneManager = GameObject.Find("SCENE_MANAGER").GetComponent<SurvivalScene>();
        survivalSceneManager.adsDebugText.text = "I: " + Advertisement.isInitialized;
    }

    public void MenuClicked(){
        GameManager.getInstance().LoadScene (Enums.SceneName.MainMenuScene, false);
    }

    public void WatchVideoClicked(){
        ShowRewardedVideo();
    }

    public void RestartClicked(){
        GameDataManager.getInstance().survivalWaveIndex = 0;

        bool adsRemoved = PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED)==1;
        int restartedCounterForAds = PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_RESTARTED_COUNTER_FOR_ADS);
        restartedCounterForAds++;
        // The stored counter cycles 1, 2, 3, 4, 0, so the ad plays on one restart in every five,
        // when the value becomes 2.
        if(restartedCounterForAds >= 5){
            restartedCounterForAds = 0;
        }
        
        if(restartedCounterForAds == 2 && !adsRemoved){
            Advertisement.Show("video");
        }
        PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_RESTARTED_COUNTER_FOR_ADS, restartedCounterForAds);
        


        GameManager.getInstance().LoadScene (GameManager.getInstance().getRandomSurvivalScene(), true);
    }

    void ShowRewardedVideo() {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        survivalSceneManager.adsDebugText.text += ", R: " + Advertisement.IsReady("rewardedVideo");
        // If the video is not ready, nothing is shown and HandleShowResult never runs.
        if(Advertisement.IsReady("rewardedVideo")){
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {

        survivalSceneManager.adsDebugText.text += ", H: " + result;
        if(result == ShowResult.Finished) {
            Debug.Log("Video completed - Offer a reward to the player");

            int waveIndex = survivalSceneManager.GetWaveIndex()-1;
            // Clamped so a current wave index of 0 does not store -1.
            if(waveIndex < 0){
                waveIndex = 0;
            }
            GameDataManager.getInstance().survivalWaveIndex = waveIndex;
            SceneManager.LoadScene(GameDataManager.getInstance().survivalSceneForRestart.ToString());
        }else if(result == ShowResult.Skipped) {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }else if(result == ShowResult.Failed) {
            Debug.LogError("Video failed to show");
        }
    }
}
