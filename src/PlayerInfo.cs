/// <summary>
/// 플레이어 정보: 골드, 다이아몬드, 레벨, 패배 수
/// </summary>
public class PlayerInfo {
	#region Fields
	public static readonly PlayerInfo Instance = new PlayerInfo ();

	//골드가 바뀌면 새 골드로 호출
	public System.Action<long> goldDelegate;

	private long _gold;
	public int Diamond;
	public int level;
	public int lose;//패배 수
	#endregion

	#region Properties
	public long Gold{
		get { return _gold; }
		set {
			_gold = value;
			if (goldDelegate != null) {
				goldDelegate (_gold);
			}
		}
	}
	#endregion
}
