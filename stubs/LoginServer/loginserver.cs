// A plain stand-in for the sign-in server: POST /login.php answers "OK" when the posted
// email and pwd stand as a pair in accounts.txt, "NG" otherwise.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public class loginserver {
	public static HttpListener Listen(int port) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		return listener;
	}

	public static void Serve(HttpListener listener) {
		while (true) {
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (Exception) { return; }   // stopped
			if (c.Request.Url.AbsolutePath != "/login.php") c.Response.StatusCode = 404;
			else {
				NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
				string pair = form["email"] + " " + form["pwd"];
				bool ok = Array.IndexOf(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "accounts.txt")), pair) >= 0;
				byte[] answer = Encoding.UTF8.GetBytes(ok ? "OK" : "NG");
				c.Response.OutputStream.Write(answer, 0, answer.Length);
			}
			c.Response.Close();
		}
	}

	public static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		HttpListener listener = Listen(port);
		Console.WriteLine("Sign-in stand-in on http://localhost:" + port + "/");
		Serve(listener);
	}
}
