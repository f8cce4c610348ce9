/*
 * Runs a yes/no unlock dialog as a scene-wide singleton. UnlockChoice opens it only when the gem
 * score covers the cost, and wires the buttons for that call.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class modalConfirm : MonoBehaviour {

	private UI UIS;
	public static modalConfirm ModalConfirmScript;

	public GameObject modalConfirmPanel;
	public Image icon;

	public Button noButton;
	public Button yesButton;

	void Awake()
	{
		ModalConfirmScript = this;
	}

	void Start () 
	{
		UIS = UI.uiScript;
		modalConfirmPanel.SetActive(false);
	}

	public void UnlockChoice(int cost, Sprite iconImage, UnityAction yesEvent)
	{
		if (UIS.gemScore >= cost)
		{
			modalConfirmPanel.SetActive(true);
			UIS.hideUnlockGemsAvailable();

			icon.sprite = iconImage;

			// Clearing listeners first stops handlers left from earlier openings from firing again
			// on this click.
			noButton.onClick.RemoveAllListeners();
			noButton.onClick.AddListener(CloseModalWithClick);

			yesButton.onClick.RemoveAllListeners();
			// The caller's action is added before the closing handler, so it runs first.
			yesButton.onClick.AddListener(yesEvent);
			yesButton.onClick.AddListener(CloseModalWithSuccess);
		}


	}

	void CloseModalWithClick()
	{
		audioManager.AM.playSound("buttonClick");
		modalConfirmPanel.SetActive(false);
		UIS.showUnlockGemsAvailable();
	}

	void CloseModalWithSuccess()
	{
		audioManager.AM.playSound("unlocked");
		modalConfirmPanel.SetActive(false);
		UIS.showUnlockGemsAvailable();
	}
}
