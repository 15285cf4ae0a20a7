/*
 * Drives the login scene through host as a user would and checks what each frame draws and what
 * ends up in pubvar, PlayerPrefs and Application. scenetests need no server, or point
 * serverBaseAddr at a free port where nothing listens. logintests share one in-process loginserver
 * started by serverfixture. The tests change static state that all of them read, so they run one
 * at a time.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class scenetests {
	static string Year = pubvar.VerStr.Substring(8, 4);

	/// <summary>
	/// Port 0 lets the system pick an unused loopback port; stopping the listener at once leaves
	/// that port free, with nothing listening on it.
	/// </summary>
	public static int FreePort() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Types the e-mail and password, then presses the log-in button.
	public static mainscenecode1 LogIn(string email, string pwd) {
		// Field 0 is the e-mail and field 1 the password, counted in the order the frame draws
		// fields. Each Input step draws one frame.
		mainscenecode1 scene = host.Open();
		host.Input(scene, "type 0 " + email);
		host.Input(scene, "type 1 " + pwd);
		host.Input(scene, "click " + pubvar.StrTable[8]);
		return scene;
	}

	[Fact]
	public void StartLoadsWordsSavedEmailAndTextures() {
		PlayerPrefs.SetString("PlayerEmail", "saved@example.com");
		mainscenecode1 scene = host.Open();
		Assert.Equal("saved@example.com", pubvar.stringOfEmail);
		Assert.Equal("You have won five singles.", pubvar.mydic.engword[249]);
		Assert.Equal("(s.)他們獲得頭獎。", pubvar.mydic.chnword[1]);
		Assert.Equal(1f, pubvar.scale.x);
		Assert.Equal(0f, pubvar.deltaW);
		Assert.Equal(2, pubvar.aa1.width);
		// The expected red is 200/255 because a Color32 byte becomes a float divided by 255.
		Assert.Equal(200 / 255f, pubvar.aa1.GetPixels()[3].r);
		Assert.Equal(50f, scene.testGUIskin.customStyles[0].contentOffset.x);
	}

	[Fact]
	public void LoginScreenShowsTitleFieldsButtonsAndCopyright() {
		PlayerPrefs.SetString("PlayerEmail", "me@example.com");
		PlayerPrefs.SetString("stringOfPwd", "abc");
		host.Open();
		// The password field shows one mask character per saved character, so "abc" gives three
		// stars.
		Assert.Equal(new string[] {
			"label: " + pubvar.myTitle + pubvar.StrTable[57], "field: me@example.com", "field: ***", "label: " + pubvar.myMsg, "toggle: [ ] " + pubvar.StrTable[14],
			"button: Login", "button: Help", "button: Copyright", "button: Website" }, GUI.drawn.GetRange(0, 9));
		Assert.StartsWith("label: Copyright © 2013~" + Year + " ", GUI.drawn[9]);
	}

	[Fact]
	public void BadEmailOrEmptyPasswordIsRefusedOnTheDevice() {
		// The refused log-in still saves the typed e-mail and clears the saved password, which
		// this old value shows.
		PlayerPrefs.SetString("stringOfPwd", "old");
		mainscenecode1 scene = LogIn("me.example.com", "secret");
		Assert.Equal(pubvar.StrTable[6], pubvar.myMsg);
		Assert.False(scene.waiting);
		Assert.Equal("me.example.com", PlayerPrefs.GetString("PlayerEmail"));
		Assert.Equal("", PlayerPrefs.GetString("stringOfPwd"));
		scene = LogIn("me@example.com", "");
		Assert.Equal(pubvar.StrTable[6], pubvar.myMsg);
		Assert.False(scene.waiting);
	}

	[Fact]
	public void UnreachableServerIsShown() {
		// Nothing listens on the fresh port, so the post fails and the routine reports
		// StrTable[11] once Wait has run.
		pubvar.serverBaseAddr = "http://localhost:" + FreePort() + "/";
		mainscenecode1 scene = LogIn("me@example.com", "secret");
		Assert.Contains("label: " + pubvar.StrTable[7], GUI.drawn);
		Assert.Equal(0, pubvar.LoginSuccessFlag);
		host.Wait(scene);
		Assert.Equal(pubvar.StrTable[11], pubvar.myMsg);
	}

	[Fact]
	public void ButtonsOpenHelpCopyrightAndSite() {
		mainscenecode1 scene = host.Open();
		host.Input(scene, "click Help");
		Assert.Equal(pubvar.HelpBaseAddr, Application.openedURL);
		host.Input(scene, "click Copyright");
		Assert.Equal("CopyrightScene", Application.loadedLevel);
		host.Input(scene, "click Website");
		Assert.Equal(pubvar.serverBaseAddr, Application.openedURL);
	}

	[Fact]
	public void QuitIsCancelled() {
		host.Open().SendMessage("OnApplicationQuit");
		Assert.True(Application.quitCancelled);
	}

	[Fact]
	public void ChkEmailRejectsWhatIsNotAnAddress() {
		pubvar p = new pubvar();
		Assert.False(p.chkEmail("me@example.com"));
		Assert.False(p.chkEmail("first.last+tag@mail.example.co.uk"));
		Assert.True(p.chkEmail("me.example.com"));
		Assert.True(p.chkEmail("me@example"));
		Assert.True(p.chkEmail("me@@example.com"));
		Assert.True(p.chkEmail(" me@example.com"));
		Assert.True(p.chkEmail(""));
	}

	[Fact]
	public void AdjScaleCentresTheLayoutOnAWideScreen() {
		// Screen's fields are static, so the finally block puts back 1024 by 768 for the other
		// tests.
		Screen.width = 1920; Screen.height = 1080;
		try {
			host.Open();
			Assert.Equal(1.40625f, pubvar.scale.x);
			Assert.Equal(1.40625f, pubvar.scale.y);
			Assert.Equal((1920 / 1.40625f - 1024) / 2, pubvar.deltaW, 3);
		}
		finally { Screen.width = 1024; Screen.height = 768; }
	}
}

// The sign-in server's stand-in, in this process on a free loopback port.
public class serverfixture : IDisposable {
	HttpListener listener;
	public string addr;

	public serverfixture() {
		int port = scenetests.FreePort();
		listener = loginserver.Listen(port);
		// Serve blocks in GetContext, so it runs on a background thread; Dispose stops the
		// listener, GetContext throws and Serve returns.
		new Thread(() => loginserver.Serve(listener)) { IsBackground = true }.Start();
		addr = "http://localhost:" + port + "/";
	}

	public void Dispose() { listener.Stop(); }
}

/// <summary>
/// xUnit builds one serverfixture for both tests in this class and disposes it after them.
/// </summary>
public class logintests : IClassFixture<serverfixture> {
	serverfixture server;
	public logintests(serverfixture server) { this.server = server; }

	[Fact]
	public void RightPairLogsIn() {
		pubvar.serverBaseAddr = server.addr;
		host.Wait(scenetests.LogIn("player1@example.com", "secret1"));
		Assert.Equal(1, pubvar.LoginSuccessFlag);
		Assert.Equal(pubvar.StrTable[12], pubvar.myMsg);
	}

	[Fact]
	public void WrongPasswordIsRefused() {
		pubvar.serverBaseAddr = server.addr;
		host.Wait(scenetests.LogIn("player1@example.com", "secret2"));
		Assert.Equal(0, pubvar.LoginSuccessFlag);
		Assert.Equal(pubvar.StrTable[13], pubvar.myMsg);
	}
}
