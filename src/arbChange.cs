/*
 * Turns a positive integer of one or two digits into Chinese numeral text.
 */
using UnityEngine;

public class arbChange {

	static string[] ChsNumbers = new string[9]{"一", "二", "三", "四", "五", "六", "七", "八", "九"};
	public static string GetChsNumber(int number)
	{
		if (number < 10)
		{
			return ChsNumbers[number-1];
		}
		
		// For 23, tens is 2 and ones is 3, giving ChsNumbers[1] + 十 + ChsNumbers[2]; for 10 only 十
		// is returned.
		int tens = number/10;		
		string resultHead = string.Empty;
		if (tens == 1)
		{
			resultHead = "十";
		}
		else
		{
			resultHead = ChsNumbers[tens-1]+"十";
		}
		
		int ones = number % 10;
		if (ones == 0)
		{
			return resultHead;
		}
		else
		{
			return resultHead+ChsNumbers[ones-1];
		}
		
	}
}
