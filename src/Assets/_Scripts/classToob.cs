/*
 * Sets up one toob shop button once in Start: if "toob_unlocked_" plus name is unset, the button
 * shows its cost and lock and opens the confirm dialog, otherwise it applies the toob through
 * loadSheepToob. unlocktoob spends the gems, marks the toob owned and rewires the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class classToob : MonoBehaviour {

	private UI				UIS;
	private modalConfirm	MC;
	public string			name;
	public string			toobTitle;
	public Text				toobTitleTXT;
	public int				cost;
	public Text				costTXT;
	public GameObject		iconLock;
	public GameObject		costLine;
	public Text				availableGems;
	
	private Button			toobButton;
	private Sprite			toobSprite;
	
	void Awake() {
		// Start runs only after something enables the component, so the button stays unwired until
		// then.
		enabled = false;
	}
	
	void Start () {
		UIS = UI.uiScript;
		MC = modalConfirm.ModalConfirmScript;
		toobButton = GetComponent<Button>();
		toobSprite = GetComponent<Image>().sprite;
		toobTitleTXT.text = toobTitle;
		
		// GetInt returns 0 for a key never written, so on a first run every toob counts as locked.
		if (PlayerPrefs.GetInt ("toob_unlocked_" + name) == 0) {
			costTXT.text = cost.ToString ();
			iconLock.SetActive(true);
			costLine.SetActive(true);
			toobButton.onClick.AddListener(() => 
			                               {
				MC.UnlockChoice(cost, toobSprite, () => 
				                                {
					unlocktoob(name, cost);
				});
			});
		}
		else {
			toobButton.onClick.AddListener(() => 
			                               {
				UIS.loadSheepToob(name);
			});
			iconLock.SetActive(false);
			costLine.SetActive(false);
		}
	}

	public void unlocktoob (string toobToUnlock, int cost) {
		UIS.gemScore = UIS.gemScore - cost;
		UIS.updateGemScore();
		availableGems.text = UIS.gemScore.ToString();	
		PlayerPrefs.SetInt ("gem_count", UIS.gemScore);
		PlayerPrefs.SetInt ("toob_unlocked_" + toobToUnlock, 1);
		
		UIS.loadSheepToob(toobToUnlock);
		costLine.SetActive(false);
		// Removing the purchase listener first means later clicks only apply the toob.
		toobButton.onClick.RemoveAllListeners();
		toobButton.onClick.AddListener(() => 
		                               {
			UIS.loadSheepToob(toobToUnlock);
		});
		iconLock.SetActive(false);
		costLine.SetActive(false);
	}
}
