/*
 * Static state shared by the host, the login routine and the tests: the typed e-mail and password,
 * the login message and success flag, the server addresses, colours, strings and the layout scale.
 * The instance methods are helpers, but AdjScale writes the static scale, pivotPoint and deltaW
 * that other code then reads.
 */
using UnityEngine;
using System.Text.RegularExpressions;

// The scenes' shared state.
public class pubvar {
	public static int myint;
	public static int myinttmp;
	public static int myScreenW;
	public static worddic mydic = new worddic();
	public static int xmode;
	public static string stringOfEmail = "";
	public static string stringOfPwd = "";
	public static Texture2D aa1, aa2, aa3, aa4, aa5, aa6;

	public static float baseW = 1024;
	public static float baseH = 768;
	public static float deltaW;
	public static Vector2 scale;
	public static Vector2 pivotPoint;

	public static string myTitle = "Game & eSports English Tutor";
	public static Color myTitleColor = new Color32(40, 60, 120, 255);
	public static Color mycolor6 = new Color32(30, 30, 30, 255);
	public static Color mycolor7 = new Color32(90, 90, 90, 255);
	public static Color mycolor8 = new Color32(200, 30, 30, 255);
	public static string myMsg = "";
	public static int LoginSuccessFlag;

	public static string serverBaseAddr = "http://www.example.com/";
	public static string HelpBaseAddr = "http://www.example.com/help.html";
	public static string VerStr = "Version 2026.12.13";
	public static string myCmpNm = "範例家教工作室";

	/// <summary>
	/// Only the indexes set in the static constructor hold text; any other of the 172 slots gives
	/// null.
	/// </summary>
	public static string[] StrTable = new string[172];
	static pubvar() {
		StrTable[6] = "Please enter a valid e-mail address and password.";
		StrTable[7] = "Logging in...";
		StrTable[8] = "Login";
		StrTable[9] = "Copyright";
		StrTable[10] = "Website";
		StrTable[11] = "Cannot reach the server.";
		StrTable[12] = "Logged in.";
		StrTable[13] = "Wrong e-mail or password.";
		StrTable[14] = "Remember password";
		StrTable[57] = " - Login";
		StrTable[171] = "Help";
	}

	// Fits the baseW x baseH layout to the screen's height, centred in its width.
	public void AdjScale() {
		// At 1920×1080, s = 1080/768 = 1.40625 and deltaW = (1920/1.40625 − 1024)/2 = (1365.33 −
		// 1024)/2 ≈ 170.67; a screen narrower than 4:3 gives a negative deltaW.
		float s = Screen.height / baseH;
		scale = new Vector2(s, s);
		pivotPoint = new Vector2(0, 0);
		deltaW = (Screen.width / s - baseW) / 2;
	}

	public Texture2D MakeTex(int width, int height, Color col) {
		Color[] pix = new Color[width * height];
		for (int i = 0; i < pix.Length; i++) pix[i] = col;
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		result.Apply();
		return result;
	}

	// true when the text is not a valid e-mail address
	public bool chkEmail(string email) {
		return !Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
	}
}
