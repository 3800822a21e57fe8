using UnityEngine;
using UnityEngine.UI;

public class ContinuePopup : UIScreen {
	#region Fields

	//내용 텍스트
	[SerializeField]
	private Text _txtDescription;
	//가격 텍스트
	[SerializeField]
	private Text _txtPrice;
	#endregion

	#region Methods
	#region MonoBehaviour
	void OnEnable(){
		setContinuePopup ();
	}

	#endregion
	///<summary>
	///계속 버튼 팝업 내용및 가격 셋팅
	///</summary>
	private void setContinuePopup(){
		int price = 5;//다이아몬드 비용
		int count = GameManager.Instance.continueCount;
		// Cost is 5 plus count*(count+1)/2: 5, 6, 8, 11 for counts 0 to 3. It must match the
		// formula in continueGame.
		price += (int)((1 + count) * (count * 0.5f));
		_txtDescription.text= XmlLocalization.GetValue(22);
		_txtPrice.text = price.ToString();
	}
	#region Button Event
	/// <summary>
	/// 다이아몬드로 계속 버튼눌렀을때 처리
	/// </summary>
	public void continueGame(){
		SoundManager.PlaySound (_soundButton);
		int price = 5;//다이아몬드 비용
		int count = GameManager.Instance.continueCount;
		price += (int)((1 + count) * (count * 0.5f));
		// If diamonds are short, nothing is spent and a purchase prompt opens instead.
		if (price <= PlayerInfo.Instance.Diamond) {
			PlayerInfo.Instance.Diamond-=price;

			Game.Instance.continueGame();
			close ();
		} else {
			UIManager.Instance.showPopup ("ChoicePopup", (int)ChoicePopup.CHOICE_POPUP_TYPE.PURCHASE_DIAMOND_INGAME, false);
		}
	}
	/// <summary>
	/// 계속 취소 팝업 처리
	/// </summary>
	public void cancelContinue(){
		SoundManager.PlaySound (_soundButton);
		close ();
		UIManager.Instance.showPopup ("GameOverPopup");
	}

	/// <summary>
	/// The back key acts like cancel and reports it handled the key.
	/// </summary>
	public override bool backkey ()
	{
		cancelContinue ();
		return true;
	}
	#endregion
	#endregion
}
