// Stand-in for the EasySDK ads and sharing SDK, which can't be had here: it shows no ad and shares
// nothing, and prints what it was given.
using System;

public class EasySDK {
	public static void CallInitAds(int type) { Console.WriteLine("EasySDK.CallInitAds(" + type + ")"); }
	public static void CallShare(string desc) { Console.WriteLine("EasySDK.CallShare: " + desc); }
}
