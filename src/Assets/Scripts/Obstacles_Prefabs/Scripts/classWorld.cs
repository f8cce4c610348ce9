/*
 * Drives one world button in a selection menu, backed by PlayerPrefs keys built from name.
 * updateWorldStatus rebuilds the button. A locked world shows either a challenge lock or a gem
 * purchase through the confirm modal, and an unlocked one toggles its selection. unlockWorld
 * spends the gems, marks the world unlocked and selected, and switches the button to toggling.
 * toggleWorld refuses to clear the last selected world.
 */
using UnityEngine;
using UnityEngine.UI;

public class classWorld : MonoBehaviour {
    private UI UIS;
    private modalConfirm MC;

    public string name;
    public string worldTitle; //world name displayed in game
    public Text worldTitleTXT;
    public int cost;
    public Text costTXT;
    public GameObject iconLock;
    public GameObject iconCheck;
    public GameObject costLine;
    public Text availableGems;
    public GameObject challengeUnlockTXT;
    /// <summary>
    /// When set, the world stays locked with no price shown until challengeUnlocked is true and
    /// updateWorldStatus runs again.
    /// </summary>
    public bool isChallengeUnlock;
    public bool challengeUnlocked;

    private Button worldButton;
    private Sprite worldSprite;

    void Awake(){
        this.enabled = false;
    }

    void Start(){
        UIS = UI.uiScript;
        MC = modalConfirm.ModalConfirmScript;

        updateWorldStatus();
    }

    public void updateWorldStatus(){
        worldButton = GetComponent<Button>();
        worldSprite = GetComponent<Image>().sprite;
        worldTitleTXT.text = worldTitle;
        // Clearing the listeners first keeps repeated calls from stacking purchase or toggle
        // handlers.
        worldButton.onClick.RemoveAllListeners();
        //check if world is unlocked
        if(PlayerPrefs.GetInt("world_unlocked_"+name) == 0){
            if(isChallengeUnlock && !challengeUnlocked){ //temporary lock world for challenge status
                costLine.SetActive(false);
                challengeUnlockTXT.SetActive(true);
                iconLock.SetActive(true);
            }else{ //default world unlock state
                costLine.SetActive(true);
                challengeUnlockTXT.SetActive(false);
                costTXT.text = cost.ToString();
                iconLock.SetActive(true);
                costLine.SetActive(true);
                worldButton.onClick.AddListener(() => MC.UnlockChoice(cost, worldSprite, () => unlockWorld(name, cost)));
            }
        }else{ //world is already unlocked
            //check if visible checkmark (already selected?)
            if(PlayerPrefs.GetInt("world_"+name+"_selected") == 1){
                iconCheck.SetActive(true);
            }else{
                iconCheck.SetActive(false);
            }
            iconLock.SetActive(false);
            costLine.SetActive(false);
            //add action listener toggle
            worldButton.onClick.AddListener(() => toggleWorld(name));
        }
    }

    //toggles the world selected state on -> off
    public void toggleWorld(string world){
        if(PlayerPrefs.GetInt("world_"+world+"_selected") == 1){
            // Counts the selected worlds. Winter and sugar rush count only once their unlock key
            // exists, and the world being cleared is always among them. For example, with only
            // summer selected the count is 1, so summer stays on.
            int selectedWorlds = 0;
            if(PlayerPrefs.GetInt("world_summer_selected") == 1) selectedWorlds++;
            if(PlayerPrefs.GetInt("world_fall_selected") == 1) selectedWorlds++;
            if(PlayerPrefs.HasKey("world_unlocked_winter") && PlayerPrefs.GetInt("world_winter_selected") == 1) selectedWorlds++;
            if(PlayerPrefs.HasKey("world_unlocked_sugar_rush") && PlayerPrefs.GetInt("world_sugar_rush_selected") == 1) selectedWorlds++;
            //make sure at least one world selected
            if(selectedWorlds > 1){
                PlayerPrefs.SetInt("world_"+world+"_selected", 0);
                iconCheck.SetActive(false);
            }
        }else{
            PlayerPrefs.SetInt("world_"+world+"_selected", 1);
            iconCheck.SetActive(true);
        }
        // Saves even when the last-world guard made no change.
        PlayerPrefs.Save();
    }

    //triggers when world unlock button is hit
    public void unlockWorld(string worldToUnlock, int cost){
        //take gems away
        UIS.gemScore -= cost;
        UIS.updateGemScore();
        // The new total goes to the on-screen label and is stored under gem_count before the
        // unlock keys are set.
        availableGems.text = UIS.gemScore.ToString();
        PlayerPrefs.SetInt("gem_count", UIS.gemScore);

        //set new world as unlocked and set to selected
        PlayerPrefs.SetInt("world_unlocked_"+worldToUnlock, 1);
        PlayerPrefs.SetInt("world_"+worldToUnlock+"_selected", 1);

        //set status to active
        costLine.SetActive(false);
        iconCheck.SetActive(true);
        worldButton.onClick.RemoveAllListeners();
        worldButton.onClick.AddListener(() => toggleWorld(worldToUnlock));
        iconLock.SetActive(false);
        costLine.SetActive(false);

        PlayerPrefs.Save();
    }
}
