/*
 * Drives one hat button in the shop: the PlayerPrefs key "hat_unlocked_" plus name decides whether
 * pressing it equips the hat or offers a purchase through the confirm dialog. Challenge-gated hats
 * show a challenge message instead until their challengeUnlocked flag is set. updateHatStatus
 * rebuilds the button for the current state, and unlockHat spends gems and switches the button to
 * equipping.
 */
using UnityEngine;
using UnityEngine.UI;

public class classHat : MonoBehaviour {
	
	private UI				UIS;
	private modalConfirm	MC;
	public string			name;
	public string			hatTitle;
	public Text				hatTitleTXT;
	public int				cost;
	public Text				costTXT;
	public GameObject		iconLock;
	public GameObject		costLine;
	public Text				availableGems;
	public GameObject 		challengeUnlockTXT;
	public bool				isChallengeUnlock;
	public bool				challengeUnlocked;

	private Button			hatButton;
	private Sprite			hatSprite;
	
	void Awake() {
		// Start, which caches UIS and MC and makes the first updateHatStatus call, runs only after
		// something enables this component.
		enabled = false;
	}
	
	void Start () {
		UIS = UI.uiScript;
		MC = modalConfirm.ModalConfirmScript;
		updateHatStatus();
	}

	/// <summary>
	/// Can run before Start because the listeners read UIS and MC only when clicked; clearing
	/// listeners first keeps repeated calls from stacking purchase offers.
	/// </summary>
	public void updateHatStatus () {
		hatButton = GetComponent<Button>();
		hatSprite = GetComponent<Image>().sprite;
		hatTitleTXT.text = hatTitle;
		hatButton.onClick.RemoveAllListeners();

		
		//CHECK IF HAT IS UNLOCKED, IF NOT, CHECK IF ITS A CHALLENGE UNLOCKED HAT
		if (PlayerPrefs.GetInt ("hat_unlocked_" + name) == 0) {
			// IS A CHALLENGE UNLOCK AND IS NOT UNLOCKED 
			if (isChallengeUnlock) {
				// No listener is added in this case, so the button does nothing until the
				// challenge flag is set.
				if (challengeUnlocked == false) {
					costLine.SetActive(false);
					challengeUnlockTXT.SetActive(true);
					iconLock.SetActive(true);
				}
				else {
					costLine.SetActive(true);
					challengeUnlockTXT.SetActive(false);
					
					costTXT.text = cost.ToString ();
					iconLock.SetActive (true);
					costLine.SetActive(true);
					
					hatButton.onClick.AddListener(() => 
					                               {
						MC.UnlockChoice(cost, hatSprite, () => 
						                                {
							unlockHat(name, cost);
						});
					});
					
				}
			}
			else {
				
				costLine.SetActive(true);
				challengeUnlockTXT.SetActive(false);
				
				costTXT.text = cost.ToString ();
				iconLock.SetActive (true);
				costLine.SetActive(true);
				
				hatButton.onClick.AddListener(() => 
				                               {
					MC.UnlockChoice(cost, hatSprite, () => 
					                                {
						unlockHat(name, cost);
					});
				});
				
			}
		}
		else {
			hatButton.onClick.AddListener(() => 
			                               {
				UIS.loadSheepHat(name);
			});
			iconLock.SetActive(false);
			costLine.SetActive(false);
		}
	}


	/// <summary>
	/// Gems are deducted and saved under gem_count before the hat is marked owned and equipped; the
	/// button is then rewired so later clicks only equip.
	/// </summary>
	public void unlockHat (string hatToUnlock, int cost) {
		UIS.gemScore = UIS.gemScore - cost;
		UIS.updateGemScore();
		availableGems.text = UIS.gemScore.ToString();	
		PlayerPrefs.SetInt ("gem_count", UIS.gemScore);
		PlayerPrefs.SetInt ("hat_unlocked_" + hatToUnlock, 1);
		
		UIS.loadSheepHat(hatToUnlock);
		costLine.SetActive(false);
		hatButton.onClick.RemoveAllListeners();
		hatButton.onClick.AddListener(() => 
		                               {
			UIS.loadSheepHat(hatToUnlock);
		});
		iconLock.SetActive(false);
		costLine.SetActive(false);
	}
}
