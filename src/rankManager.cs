/*
 * Maps an experience total to one of six ranks and stores the index and label in PlayerPrefs as
 * rankIndex and currentRank. The threshold and label fields are filled each time updateRankState
 * runs, so reading them before the first call gives zeros and nulls.
 */
using UnityEngine;


public class rankManager : MonoBehaviour 
{
	public static int rank_lvl_1_min;
	public static int rank_lvl_2_min;
	public static int rank_lvl_3_min;
	public static int rank_lvl_4_min;
	public static int rank_lvl_5_min;
	public static string rank_lvl_0_lable;
	public static string rank_lvl_1_lable;
	public static string rank_lvl_2_lable;
	public static string rank_lvl_3_lable;
	public static string rank_lvl_4_lable;
	public static string rank_lvl_5_lable;

	public static void updateRankState(int exp)
	{

		// The bands are each 4000 wide. For example, exp 9500 falls in 8000 to 11999, which gives
		// rankIndex 2 and the Lieutenant label.
		rank_lvl_1_min = 4000;
		rank_lvl_2_min = 8000;
		rank_lvl_3_min = 12000;
		rank_lvl_4_min = 16000;
		rank_lvl_5_min = 20000;
		rank_lvl_0_lable = "Soldier [lvl 0]";
		rank_lvl_1_lable = "Private [lvl 1]";
		rank_lvl_2_lable = "Lieutenant [lvl 2]"; 
		rank_lvl_3_lable = "Captain [lvl 3]"; 
		rank_lvl_4_lable = "Colonel [lvl 4]"; 
		rank_lvl_5_lable = "General [lvl 5]"; 

		// A negative exp matches no branch, so the stored rank is left as it was.
		if(exp>=0 && exp<rank_lvl_1_min)
		{
			PlayerPrefs.SetInt("rankIndex", 0);
			PlayerPrefs.SetString("currentRank", rank_lvl_0_lable);
		}
		else if (exp>=rank_lvl_1_min && exp<rank_lvl_2_min)
		{
			PlayerPrefs.SetInt("rankIndex", 1);
			PlayerPrefs.SetString("currentRank", rank_lvl_1_lable);
		}
		else if (exp>=rank_lvl_2_min && exp<rank_lvl_3_min)
		{
			PlayerPrefs.SetInt("rankIndex", 2);
			PlayerPrefs.SetString("currentRank", rank_lvl_2_lable);
		}
		else if (exp>=rank_lvl_3_min && exp<rank_lvl_4_min)
		{
			PlayerPrefs.SetInt("rankIndex", 3);
			PlayerPrefs.SetString("currentRank", rank_lvl_3_lable);
		}
		else if (exp>=rank_lvl_4_min && exp<rank_lvl_5_min)
		{
			PlayerPrefs.SetInt("rankIndex", 4);
			PlayerPrefs.SetString("currentRank", rank_lvl_4_lable);
		}
		else if (exp>=rank_lvl_5_min)
		{
			PlayerPrefs.SetInt("rankIndex", 5);
			PlayerPrefs.SetString("currentRank", rank_lvl_5_lable);
		}
	}
}
