/*
 * Shows the player's gold on a label and opens a shop popup when tapped. The label listens to
 * PlayerInfo's goldDelegate only while enabled: each enable adds one handler and each disable
 * removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChipButton : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private bool _isIngameButton=false;//인게임 상점 버튼인지 여부

	[SerializeField]
	private Text _chip;//칩

	[SerializeField]
	private AudioClip _soundButton;//버튼 사운드
	#endregion
	#region Methods
	#region MonoBehaviour
	void OnEnable(){
		PlayerInfo.Instance.goldDelegate += refreshChip;
		// Fills the label right away instead of waiting for the next delegate call.
		refreshChip (PlayerInfo.Instance.Gold);
	}

	void OnDisable(){
		PlayerInfo.Instance.goldDelegate -= refreshChip;
	}
	#endregion

	public void refreshChip(long chip){
		_chip.text = UtilsBowl.getLongNumberUnit (chip);
	}

	#region Button Event
	/// <summary>
	/// 인게임 상점 버튼인지 아닌지에따라 인게임 타원 상점 열기
	/// </summary>
	public void showChipShop(){
		SoundManager.PlaySound (_soundButton);
		// In-game buttons open GoldPopup with extra value 0; all others open ShopPopup with extra
		// value 1.
		if (_isIngameButton) {
			UIManager.Instance.showPopup ("GoldPopup", 0);
		} else {
			UIManager.Instance.showPopup ("ShopPopup", 1);
		}
	}
	#endregion
	#endregion
}
