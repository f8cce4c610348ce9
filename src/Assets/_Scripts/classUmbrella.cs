/*
 * Sets up one umbrella shop button once in Start: if "umbrella_unlocked_" plus name is unset, the
 * button shows its cost and lock and opens the confirm dialog, otherwise it applies the umbrella
 * through loadSheepUmbrella. unlockumbrella spends the gems, marks the umbrella owned and rewires
 * the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class classUmbrella : MonoBehaviour {
	
	private UI				UIS;
	private modalConfirm	MC;
	public string			name;
	public string			umbrellaTitle;
	public Text				umbrellaTitleTXT;
	public int				cost;
	public Text				costTXT;
	public GameObject		iconLock;
	public GameObject		costLine;
	public Text				availableGems;
	
	private Button			umbrellaButton;
	private Sprite			umbrellaSprite;
	
	void Awake() {
		// Start runs only after something enables the component, so the button stays unwired until
		// then.
		enabled = false;
	}
	
	void Start () {
		UIS = UI.uiScript;
		MC = modalConfirm.ModalConfirmScript;
		umbrellaButton = GetComponent<Button>();
		umbrellaSprite = GetComponent<Image>().sprite;
		umbrellaTitleTXT.text = umbrellaTitle;
		
		// GetInt returns 0 for a key never written, so on a first run every umbrella counts as
		// locked.
		if (PlayerPrefs.GetInt ("umbrella_unlocked_" + name) == 0) {
			costTXT.text = cost.ToString ();
			iconLock.SetActive(true);
			costLine.SetActive(true);
			umbrellaButton.onClick.AddListener(() => 
			                               {
				MC.UnlockChoice(cost, umbrellaSprite, () => 
				                                {
					unlockumbrella(name, cost);
				});
			});
		}
		else {
			umbrellaButton.onClick.AddListener(() => 
			                               {
				UIS.loadSheepUmbrella(name);
			});
			iconLock.SetActive(false);
			costLine.SetActive(false);
		}
	}

	public void unlockumbrella (string umbrellaToUnlock, int cost) {
		UIS.gemScore = UIS.gemScore - cost;
		UIS.updateGemScore();
		availableGems.text = UIS.gemScore.ToString();	
		PlayerPrefs.SetInt ("gem_count", UIS.gemScore);
		PlayerPrefs.SetInt ("umbrella_unlocked_" + umbrellaToUnlock, 1);
		
		UIS.loadSheepUmbrella(umbrellaToUnlock);
		costLine.SetActive(false);
		// Removing the purchase listener first means later clicks only apply the umbrella.
		umbrellaButton.onClick.RemoveAllListeners();
		umbrellaButton.onClick.AddListener(() => 
		                               {
			UIS.loadSheepUmbrella(umbrellaToUnlock);
		});
		iconLock.SetActive(false);
		costLine.SetActive(false);
	}
}
