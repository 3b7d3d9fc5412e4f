/*
 * Holds ten billing codes, the strings "001" to "010", and two arrays that list them.
 */
using UnityEngine;

public class CmBillingConstant
{
	public const string Price1Rmb20 = "001";
	public const string Price2Rmb15 = "002";
	public const string Price3Rmb10 = "003";
	public const string Price4Rmb08 = "004";
	public const string Price5Rmb06 = "005";
	public const string Price6Rmb05 = "006";
	public const string Price7Rmb04 = "007";
	public const string Price8Rmb02 = "008";
	public const string Price9Rmb01 = "009";
	public const string Price10RmbD1 = "010";
	
	/// <summary>
	/// Ordered from "010" down to "001", so index i holds code 10 - i: index 0 is "010" and index 9
	/// is "001".
	/// </summary>
	public static string[] Common = {
		Price10RmbD1,
        Price9Rmb01,
        Price8Rmb02,
        Price7Rmb04,
        Price6Rmb05,
        Price5Rmb06,
        Price4Rmb08,
        Price3Rmb10,
        Price2Rmb15,
        Price1Rmb20,
	};
	
	/// <summary>
	/// Holds the same ten codes in the same order as Common.
	/// </summary>
	public static string[] CandyMatch = {
        Price10RmbD1,
        Price9Rmb01,
        Price8Rmb02,
        Price7Rmb04,
        Price6Rmb05,
        Price5Rmb06,
        Price4Rmb08,
        Price3Rmb10,
        Price2Rmb15,
        Price1Rmb20,		
	};
}
