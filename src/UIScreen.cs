using UnityEngine;

/// <summary>
/// 모든 팝업의 기본 클래스
/// </summary>
public class UIScreen : MonoBehaviour {
	#region Fields
	//버튼 사운드
	[SerializeField]
	protected AudioClip _soundButton;
	#endregion

	#region Methods
	/// <summary>
	/// 팝업을 열때 받는 값, 기본은 사용 안함
	/// </summary>
	public virtual void setExtraValue(int extraValue){
	}

	/// <summary>
	/// 팝업 닫기
	/// </summary>
	public virtual void close(){
		UIManager.Instance.closePopup (this);
	}

	/// <summary>
	/// 백키 처리, 처리했으면 true
	/// </summary>
	public virtual bool backkey(){
		close ();
		return true;
	}
	#endregion
}
