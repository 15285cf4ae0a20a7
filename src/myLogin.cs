using UnityEngine;
using System.Collections;

public class myLogin {
	// Sends the e-mail and password to the sign-in server and shows its answer.
	public IEnumerator LoginToDB(string email) {
		WWWForm form = new WWWForm();
		form.AddField("email", email);
		form.AddField("pwd", pubvar.stringOfPwd);
		WWW w = new WWW(pubvar.serverBaseAddr + "login.php", form);
		yield return w;
		if (!string.IsNullOrEmpty(w.error)) pubvar.myMsg = pubvar.StrTable[11];
		else if (w.text == "OK") {
			pubvar.LoginSuccessFlag = 1;
			pubvar.myMsg = pubvar.StrTable[12];
		}
		else pubvar.myMsg = pubvar.StrTable[13];
	}
}
