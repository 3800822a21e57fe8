using UnityEngine;

/// <summary>
/// 진행 중인 게임
/// </summary>
public class Game {
	#region Fields
	public static readonly Game Instance = new Game ();
	#endregion

	#region Methods
	/// <summary>
	/// 게임 오버 뒤 이어하기, 횟수가 늘어 다음 이어하기는 더 비싸다
	/// </summary>
	public void continueGame(){
		GameManager.Instance.continueCount += 1;
		Time.timeScale = 1f;
	}
	#endregion
}
