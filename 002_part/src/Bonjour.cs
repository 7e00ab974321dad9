/*
 * Exposes natively linked purchase and status functions for four packages and a world unlock as
 * static methods. Each wrapper calls its native function except when running in the macOS editor.
 * There, purchases and the unlock do nothing and every status getter returns -1. No state is kept
 * on the managed side.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Bonjour
{

	/// <summary>
	/// __Internal binds to functions linked into the player binary itself, so the native side must
	/// define each of these exact names.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _BuyThisInAppPackage1();

	[DllImport("__Internal")]
	private static extern void _BuyThisInAppPackage2();

	[DllImport("__Internal")]
	private static extern void _BuyThisInAppPackage3();

	[DllImport("__Internal")]
	private static extern void _BuyThisInAppPackage4();

	[DllImport("__Internal")]
	private static extern int _GetStatusPack1();

	[DllImport("__Internal")]
	private static extern int _GetStatusPack2();

	[DllImport("__Internal")]
	private static extern int _GetStatusPack3();

	[DllImport("__Internal")]
	private static extern int _GetStatusPack4();

	[DllImport("__Internal")]
	private static extern int _NewWorld();

	[DllImport("__Internal")]
	private static extern int _GetStatusNewWorld();

	public static void BuyThisInAppPackage1()
	{
		// Only the macOS editor is excluded; any other platform, including other editors, reaches
		// the native call.
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_BuyThisInAppPackage1();
		}
	}

	public static void BuyThisInAppPackage2()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_BuyThisInAppPackage2();
		}
	}

	public static void BuyThisInAppPackage3()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_BuyThisInAppPackage3();
		}
	}

	public static void BuyThisInAppPackage4()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_BuyThisInAppPackage4();
		}
	}

	public static int getStatusPack1()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {   	
			return _GetStatusPack1();
		}
		// In the macOS editor callers get -1 whatever the purchase state is.
		return -1;
	}

	public static int getStatusPack2()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			return _GetStatusPack2();
		}
		return -1;
	}

	public static int getStatusPack3()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			return _GetStatusPack3();
		}
		return -1;
	}

	public static int getStatusPack4()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {   	
			return _GetStatusPack4();
		}
		return -1;
	}
	public static void UnlockNewWorld()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			// The int returned by the native unlock is discarded.
			_NewWorld();
		}
	}

	public static int getStatusNewWorld()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			return _GetStatusNewWorld();
		}
		return -1;
	}
}
