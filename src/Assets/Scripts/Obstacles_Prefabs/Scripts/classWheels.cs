using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wheels shop entry. A missing "wheels_unlocked_"+name key reads as 0, meaning locked.
/// </summary>
public class classWheels : MonoBehaviour {
    private UI UIS;
    private modalConfirm MC;

    public string name;
    public string wheelsTitle; //wheels name displayed in game
    public Text wheelsTitleTXT;
    public int cost;
    public Text costTXT;
    public GameObject iconLock;
    public GameObject costLine;
    public Text availableGems;

    private Button wheelsButton;
    private Sprite wheelsSprite;

    void Awake(){
        // Start waits until this component is enabled again.
        this.enabled = false;
    }

    void Start(){
        UIS = UI.uiScript;
        MC = modalConfirm.ModalConfirmScript;

        wheelsButton = GetComponent<Button>();
        wheelsSprite = GetComponent<Image>().sprite;
        wheelsTitleTXT.text = wheelsTitle;

        //check if wheels are unlocked
        if(PlayerPrefs.GetInt("wheels_unlocked_"+name) == 0){
            // Locked wheels open a confirmation with the cost, and confirming calls unlockWheels.
            costTXT.text = cost.ToString();
            iconLock.SetActive(true);
            costLine.SetActive(true);
            wheelsButton.onClick.AddListener(() => MC.UnlockChoice(cost, wheelsSprite, () => unlockWheels(name, cost)));
        }else{ //wheels are already unlocked
            //add action listener for wheels select button
            wheelsButton.onClick.AddListener(() => UIS.loadSheepWheels(name));
            iconLock.SetActive(false);
            costLine.SetActive(false);
        }
    }

    //triggers when wheels unlock button is hit
    public void unlockWheels(string wheelsToUnlock, int cost){
        //take gems away
        UIS.gemScore -= cost;
        UIS.updateGemScore();
        availableGems.text = UIS.gemScore.ToString();
        // The gem total is written under "gem_count". This method does not call Save.
        PlayerPrefs.SetInt("gem_count", UIS.gemScore);

        //set new wheels as unlocked and load them
        PlayerPrefs.SetInt("wheels_unlocked_"+wheelsToUnlock, 1);
        UIS.loadSheepWheels(wheelsToUnlock);

        //set status to active
        costLine.SetActive(false);
        // Removing the unlock listener makes later clicks select the wheels instead of opening the
        // purchase dialog again.
        wheelsButton.onClick.RemoveAllListeners();
        wheelsButton.onClick.AddListener(() => UIS.loadSheepWheels(wheelsToUnlock));
        iconLock.SetActive(false);
        costLine.SetActive(false);
    }
}
