/// <summary>
/// 게임 모드와 진행 상태
/// </summary>
public class GameManager {
	public enum GameModeType{
		STAGE,
		OFFLINE,
		MULTI,
		PIN_100
	}
	#region Fields
	/// <summary>
	/// The one shared instance; the example and tests change its fields directly.
	/// </summary>
	public static readonly GameManager Instance = new GameManager ();

	public GameModeType gameMode = GameModeType.STAGE;
	public bool isBonusStage;
	public int continueCount;//이어하기 횟수
	#endregion
}
