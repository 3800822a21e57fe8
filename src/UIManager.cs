using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 씬의 팝업을 열고 닫고, 씬을 바꾼다
/// </summary>
public class UIManager : MonoBehaviour {
	#region Fields
	public static UIManager Instance;

	//씬의 팝업들
	[SerializeField]
	private UIScreen[] _popups;

	//열린 팝업들, 마지막이 맨 위
	private List<UIScreen> _openPopups = new List<UIScreen> ();
	//각 팝업이 열리면서 가린 팝업, 없으면 null
	private List<UIScreen> _hiddenPopups = new List<UIScreen> ();
	#endregion

	#region Methods
	#region MonoBehaviour
	void Awake(){
		Instance = this;
	}

	void Update(){
		// 백키는 맨 위 팝업이 처리
		if (Input.GetKeyDown (KeyCode.Escape) && _openPopups.Count > 0) {
			_openPopups [_openPopups.Count - 1].backkey ();
		}
	}
	#endregion

	/// <summary>
	/// 팝업 열기. isHidePrevious면 아래 팝업은 이 팝업이 닫힐때까지 숨김
	/// </summary>
	public void showPopup(string popupName, int extraValue = 0, bool isHidePrevious = true){
		UIScreen popup = null;
		foreach (UIScreen screen in _popups) {
			if (screen.name == popupName) {
				popup = screen;
			}
		}
		UIScreen hidden = null;
		if (isHidePrevious && _openPopups.Count > 0) {
			hidden = _openPopups [_openPopups.Count - 1];
			hidden.gameObject.SetActive (false);
		}
		_openPopups.Add (popup);
		_hiddenPopups.Add (hidden);
		popup.setExtraValue (extraValue);
		popup.gameObject.SetActive (true);
	}

	/// <summary>
	/// 팝업 닫기, 가렸던 팝업은 다시 보임
	/// </summary>
	public void closePopup(UIScreen popup){
		popup.gameObject.SetActive (false);
		int index = _openPopups.IndexOf (popup);
		if (index < 0) {
			return;
		}
		UIScreen hidden = _hiddenPopups [index];
		_openPopups.RemoveAt (index);
		_hiddenPopups.RemoveAt (index);
		if (hidden != null) {
			hidden.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// 열린 팝업을 모두 닫고 씬 변경
	/// </summary>
	public void changeScene(string sceneName){
		foreach (UIScreen popup in _openPopups) {
			popup.gameObject.SetActive (false);
		}
		_openPopups.Clear ();
		_hiddenPopups.Clear ();
		SceneManager.LoadScene (sceneName);
	}
	#endregion
}
