/*
 * Runs the level selection screen: it reads unlocked progress from PlayerPrefs, shows locks on the
 * rest, and on each tap raycasts from the main camera to load a level, close the locked notice, or
 * go back to scene zero. While the notice is open, IsShowLevelLockDialogue blocks level and back
 * taps.
 */
using UnityEngine;

public class LevelSelectionSceneScriptNew : MonoBehaviour {
    public AudioClip sound_touch;
    RaycastHit hit;
    public GameObject[] LevelPictures;
    public GameObject levelLockedDialogue;
    public GameObject[] Locks;
    public GameObject Backbutton;
    public GameObject loading;
    int unlockedLevels;
    int selectedLevel;
    bool IsShowLevelLockDialogue;
    int totalLevels = 20;
    // Use this for initialization
    void Start () {
        if (Application.platform == RuntimePlatform.Android) {
            LeadBoltWrapper.LoadAlert();
        }
        // Zero means no saved progress yet, so the first level starts unlocked.
        if (PlayerPrefs.GetInt("levels",0) == 0) {
            PlayerPrefs.SetInt("levels", 1);
        }
        unlockedLevels = PlayerPrefs.GetInt("levels");
        LevelLockDisplay(unlockedLevels);
    }
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)) {
            // to play Level 
            
            for (int i = 0; i < LevelPictures.Length; i++) {
                if (hit.collider.gameObject == LevelPictures[i].gameObject && !IsShowLevelLockDialogue) {
                    CheckLevelLocked(i);
                }
            }
            // level lock element
            if (hit.collider.gameObject == levelLockedDialogue.transform.GetChild(0).gameObject) {
                Debug.Log("dissappear");
                audio.PlayOneShot(sound_touch);
                IsShowLevelLockDialogue = false;
                levelLockedDialogue.transform.GetChild(0).gameObject.SetActive(false);
                levelLockedDialogue.SetActive(false);
            }

            if (hit.collider.gameObject == Backbutton && !IsShowLevelLockDialogue) {
                audio.PlayOneShot(sound_touch);
                Application.LoadLevel(0);
            }

        }
      
	}

    public void sound_click() {
        audio.PlayOneShot(sound_touch);
    }

    public void CheckLevelLocked(int levelIndex) {
        audio.PlayOneShot(sound_touch);
        // Levels below the unlocked count are playable; with levels = 3, taps on pictures 0 to 2
        // store and load scenes 4 to 6.
        if (levelIndex < unlockedLevels) {
            PlayerPrefs.SetInt("level", levelIndex + 4);
            PlayerPrefs.Save();
            loading.SetActive(true);
            Application.LoadLevel(PlayerPrefs.GetInt("level"));
            
        } else {
            levelLockedDialogue.SetActive(true);
            IsShowLevelLockDialogue = true;
            levelLockedDialogue.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void LevelLockDisplay(int unlockedCount) {
        // Locks below index unlockedCount are left as they are, so only locks at or above the
        // unlocked count are shown.
        for(int i=unlockedCount;i<Locks.Length;i++)
            Locks[i].SetActive(true);
    }
}
