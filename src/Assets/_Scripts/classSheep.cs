/*
 * Same flow as the hat buttons, for sheep: the PlayerPrefs key "sheep_unlocked_" plus name decides
 * between applying the sheep through loadSheepMat and a purchase offer. Challenge-gated sheep show
 * a message until challengeUnlocked is set, which challengeManager does when a sheep challenge is
 * complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class classSheep : MonoBehaviour {
	
	private UI				UIS;
	private modalConfirm	MC;
	public string			name;
	public string			sheepTitle;
	public Text				sheepTitleTXT;
	public int				cost;
	public Text				costTXT;
	public GameObject		iconLock;
	public GameObject		costLine;
	public Text				availableGems;
	public GameObject 		challengeUnlockTXT;
	public bool				isChallengeUnlock;
	public bool				challengeUnlocked;
	
	private Button			sheepButton;
	private Sprite			sheepSprite;
	
	void Awake() {
		// Start runs only once something enables the component, while challengeManager may call
		// updateSheepStatus before that.
		enabled = false;
	}
	
	void Start () {
		UIS = UI.uiScript;
		MC = modalConfirm.ModalConfirmScript;
		updateSheepStatus();
	}

	/// <summary>
	/// Rebuilds the button from scratch on each call; the lambdas read UIS and MC at click time, so
	/// this works before Start has cached them.
	/// </summary>
	public void updateSheepStatus () {
		sheepButton = GetComponent<Button>();
		sheepSprite = GetComponent<Image>().sprite;
		sheepTitleTXT.text = sheepTitle;
		sheepButton.onClick.RemoveAllListeners();
		
		if (PlayerPrefs.GetInt ("sheep_unlocked_" + name) == 0) {
			// IS A CHALLENGE UNLOCK AND IS NOT UNLOCKED 
			if (isChallengeUnlock) {
				// Locked behind a challenge: the lock and message show and no listener is
				// attached.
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
					
					sheepButton.onClick.AddListener(() => 
					                               {
						MC.UnlockChoice(cost, sheepSprite, () => 
						                                {
							unlockSheep(name, cost);
						});
					});
					
				}
			}
			else {
				
				costLine.SetActive(true);
				challengeUnlockTXT.SetActive(false);
				
				costTXT.text = cost.ToString ();
				iconLock.SetActive(true);
				costLine.SetActive(true);
				
				sheepButton.onClick.AddListener(() => 
				                               {
					MC.UnlockChoice(cost, sheepSprite, () => 
					                                {
						unlockSheep(name, cost);
					});
				});
				
			}
		}
		else {
			sheepButton.onClick.AddListener(() => 
			                               {
				UIS.loadSheepMat(name);
			});
			iconLock.SetActive(false);
			costLine.SetActive(false);
		}
	}

	/// <summary>
	/// Example: with 500 gems and a cost of 200, 300 is shown and saved as gem_count, the sheep is
	/// flagged owned and applied, and later clicks only reapply it.
	/// </summary>
	public void unlockSheep (string sheepToUnlock, int cost) {
		UIS.gemScore = UIS.gemScore - cost;
		UIS.updateGemScore();
		availableGems.text = UIS.gemScore.ToString();	
		PlayerPrefs.SetInt ("gem_count", UIS.gemScore);
		PlayerPrefs.SetInt ("sheep_unlocked_" + sheepToUnlock, 1);
		
		UIS.loadSheepMat(sheepToUnlock);
		costLine.SetActive(false);
		sheepButton.onClick.RemoveAllListeners();
		sheepButton.onClick.AddListener(() => 
		                               {
			UIS.loadSheepMat(sheepToUnlock);
		});
		iconLock.SetActive(false);
		costLine.SetActive(false);
	}
}
