/// <summary>
/// 공용 함수
/// </summary>
public class UtilsBowl {
	#region Fields
	private static readonly string[] units = { "K", "M", "B", "T", "Qa", "Qi" };
	#endregion

	#region Methods
	/// <summary>
	/// 1,000 미만은 그대로, 이상은 단위와 소수 한자리(버림): 1999 → 1.9K, 3000000000 → 3B
	/// </summary>
	public static string getLongNumberUnit(long number){
		if (number < 1000) {
			return number.ToString ();
		}
		int index = -1;
		long divisor = 1;
		while (number / divisor >= 1000) {
			divisor *= 1000;
			index++;
		}
		long decimalPlace = number % divisor / (divisor / 10);
		return string.Format (decimalPlace == 0 ? "{0}{2}" : "{0}.{1}{2}", number / divisor, decimalPlace, units [index]);
	}
	#endregion
}
