/*
 * A confirmation popup whose message and confirm action depend on an integer mode passed in
 * through setExtraValue. That value picks a localized message, and OnClick and close later branch
 * on the same stored mode. Purchase modes route to shop popups, quit and main-menu modes return to
 * a menu scene, and retry reloads a game scene. Continue modes either resume a run saved in a
 * checksummed temp file or discard that file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class ChoicePopup : UIScreen {
	/// <summary>
	/// Values are cast directly from the int given to setExtraValue, so member order fixes the
	/// codes: NONE is 0, PURCHASE_DIAMOND is 1, and so on up to RETRY at 9.
	/// </summary>
	public enum CHOICE_POPUP_TYPE{
		NONE,
		PURCHASE_DIAMOND,
		PURCHASE_GOLD,
		PURCHASE_DIAMOND_INGAME,
		PURCHASE_GOLD_INGAME,
		QUIT_INGAME,
		CONTINUE_STAGE,
		CONTINUE_OFFLINE,
		GOTO_MAIN,
		RETRY
	}
	#region Fileds
	/// <summary>
	/// Stays NONE until a nonzero extra value arrives; both OnClick and close read it.
	/// </summary>
	private CHOICE_POPUP_TYPE _popupType = CHOICE_POPUP_TYPE.NONE;

	//설명 텍스트
	[SerializeField]
	private Text _descriptionText;
	#endregion

	#region Methods
	#region MonoBehaviour
	void OnEnable(){
		
	}
	#endregion
	public override void setExtraValue(int extraValue){
		// Zero leaves the previously stored mode and the current text untouched.
		if (extraValue == 0) {
			return;
		}

		_popupType = (CHOICE_POPUP_TYPE)extraValue;

		// Any value without a case here, such as one outside the enum, keeps whatever text the
		// label already had.
		switch (_popupType) {
		case CHOICE_POPUP_TYPE.PURCHASE_DIAMOND:
		case CHOICE_POPUP_TYPE.PURCHASE_DIAMOND_INGAME:
			_descriptionText.text = XmlLocalization.GetValue (25);
			break;
		case CHOICE_POPUP_TYPE.PURCHASE_GOLD:
		case CHOICE_POPUP_TYPE.PURCHASE_GOLD_INGAME:
			_descriptionText.text = XmlLocalization.GetValue (24);
			break;
		case CHOICE_POPUP_TYPE.QUIT_INGAME:
			_descriptionText.text = XmlLocalization.GetValue (21);
			break;
		case CHOICE_POPUP_TYPE.CONTINUE_STAGE:
		case CHOICE_POPUP_TYPE.CONTINUE_OFFLINE:
			_descriptionText.text =XmlLocalization.GetValue(28);
			break;
		case CHOICE_POPUP_TYPE.GOTO_MAIN:
			_descriptionText.text = XmlLocalization.GetValue(36);
			break;
		case CHOICE_POPUP_TYPE.RETRY:
			_descriptionText.text = XmlLocalization.GetValue(37);
			break;
		}
	}

	#region Button Event
	/// <summary>
	/// 버튼 눌럿을때 처리
	/// </summary>
	public void OnClick(){
		SoundManager.PlaySound (_soundButton);
		string path = null;
		print (_popupType);
		switch (_popupType) {
		default:
			close ();
			break;
		case CHOICE_POPUP_TYPE.PURCHASE_DIAMOND:
			close ();
			break;
		case CHOICE_POPUP_TYPE.PURCHASE_GOLD:
			close ();
			UIManager.Instance.showPopup("ShopPopup",1);
			break;
		case CHOICE_POPUP_TYPE.PURCHASE_DIAMOND_INGAME:
			close ();
			UIManager.Instance.showPopup ("DiamondPopup",0);
			break;
		case CHOICE_POPUP_TYPE.PURCHASE_GOLD_INGAME:
			close ();
			UIManager.Instance.showPopup ("GoldPopup",0);
			break;
		case CHOICE_POPUP_TYPE.QUIT_INGAME:
			// Quitting mid-game counts as a loss before returning to the menu.
			PlayerInfo.Instance.lose += 1;
			StartCoroutine(gotoMainWithAdmob ());
			break;
		case CHOICE_POPUP_TYPE.CONTINUE_STAGE:
			// The save is laid out as an Int32 payload length, then the payload bytes, then an
			// Int64 checksum; FileMode.Open requires the file to already exist.
			path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_stage.dat");
			FileStream fileStream = new FileStream (path, FileMode.Open);
			BinaryReader reader = new BinaryReader (fileStream);
			int length = reader.ReadInt32 ();
			byte[] data = reader.ReadBytes (length);
			long cs = reader.ReadInt64 ();
			reader.Close ();
			fileStream.Close ();

			// The checksum is the plain sum of the payload's unsigned byte values; for bytes 3,
			// 200 and 1 it is 204.
			long checksum = 0;
			for(int i=0;i<data.Length;i++){
				checksum += data [i];
			}

			// On a mismatch the saved run is not loaded, and the player goes to the stage select
			// scene instead.
			if (cs != checksum) {
				Debug.LogError ("data invalied");

				UIManager.Instance.changeScene ("StageScene");
				break;
			}

			MemoryStream stream = new MemoryStream (data);
			reader = new BinaryReader (stream);
			// Fields are read in the order the payload holds them: an Int32 level, then a bool for
			// bonus stage that decides which scene loads.
			PlayerInfo.Instance.level = reader.ReadInt32 ();
			GameManager.Instance.isBonusStage = reader.ReadBoolean ();
			reader.Close ();
			stream.Close ();

			if (GameManager.Instance.isBonusStage) {
				UIManager.Instance.changeScene ("BonusScene");
			} else {
				UIManager.Instance.changeScene ("GameScene");
			}
			break;
		case CHOICE_POPUP_TYPE.CONTINUE_OFFLINE:
			UIManager.Instance.changeScene ("GameScene");
			break;
		case CHOICE_POPUP_TYPE.GOTO_MAIN:
			// Only STAGE and OFFLINE modes have temp files. In any other mode path stays null,
			// File.Exists(null) returns false, and nothing is deleted.
			if (GameManager.Instance.gameMode == GameManager.GameModeType.STAGE) {
				path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_stage.dat");
			} else if (GameManager.Instance.gameMode == GameManager.GameModeType.OFFLINE) {
				path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_offline.dat");
			}
			if (File.Exists (path)) {
				File.Delete (path);
			}
			StartCoroutine(gotoMainWithAdmob ());
			break;
		case CHOICE_POPUP_TYPE.RETRY:
			StartCoroutine(retryWithAdmob ());
			break;
		}
	}

	private IEnumerator gotoMainWithAdmob(){

		// STAGE switches scene at once. Every other mode first waits 0.4 s of real time, which
		// Time.timeScale does not slow, and then loads MainScene.
		if (GameManager.Instance.gameMode == GameManager.GameModeType.STAGE) {
			UIManager.Instance.changeScene ("StageScene");
		} else {
			yield return new WaitForSecondsRealtime (0.4f);
			if (GameManager.Instance.gameMode == GameManager.GameModeType.MULTI) {
				
			}
			UIManager.Instance.changeScene ("MainScene");
		}
	}
	private IEnumerator retryWithAdmob(){

		if (Random.Range (0, 2) == 0) {
		}
		yield return new WaitForSecondsRealtime (0.4f);

		// PIN_100 reloads BonusScene without touching any temp file; other modes delete their temp
		// save before reloading GameScene.
		if (GameManager.Instance.gameMode == GameManager.GameModeType.PIN_100) {
			UIManager.Instance.changeScene("BonusScene");
		} else {
			string path = null;
			if (GameManager.Instance.gameMode == GameManager.GameModeType.STAGE) {
				path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_stage.dat");
			} else if (GameManager.Instance.gameMode == GameManager.GameModeType.OFFLINE) {
				path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_offline.dat");
			}
			if (File.Exists (path)) {
				File.Delete (path);
			}
			UIManager.Instance.changeScene ("GameScene");
		}
	}
	/// <summary>
	/// 버튼 닫기 처리
	/// </summary>
	public override void close(){
		SoundManager.PlaySound (_soundButton);
		
		// Closing a continue prompt counts as declining it: the temp save is deleted and a scene
		// loads instead of the popup just hiding. OnClick's continue branches never call this, so
		// confirming keeps the save.
		switch (_popupType) {
		case CHOICE_POPUP_TYPE.CONTINUE_STAGE:
			string path = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_stage.dat");
			if (File.Exists (path)) {
				File.Delete (path);
			}
			UIManager.Instance.changeScene ("StageScene");
			break;
		case CHOICE_POPUP_TYPE.CONTINUE_OFFLINE:
			string pathOffline = string.Format ("{0}{1}", Application.persistentDataPath, "/temp_offline.dat");
			if (File.Exists (pathOffline)) {
				File.Delete (pathOffline);
			}
			UIManager.Instance.changeScene ("GameScene");
			break;
		case CHOICE_POPUP_TYPE.GOTO_MAIN:
		case CHOICE_POPUP_TYPE.RETRY:
			base.close ();
			break;
		default:
			base.close ();
			break;
		}
	}
	#endregion
	#endregion
}
