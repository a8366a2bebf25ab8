/*
 * Tests the news banners and the account-link button against an HTTP server that each test starts
 * on a free loopback port. The constructor makes a fresh data folder, points GAME_SERVER_URL at
 * the server, starts it with the serverdata folder, and only then constructs Main and sets the
 * login key. Dispose stops the server and clears the variable. Several tests stop the server
 * partway through so that the fallback and error paths run.
 */
using System;
using System.IO;
using kairo.unity.surface;
using kairo.unity.ui;
using system.form;
using Xunit;

/// <summary> News banners and the account-link button, against the server stand-in on this machine. </summary>
public class ServerTests : IDisposable
{
	private readonly server.StandInServer server_;

	public ServerTests()
	{
		TestGame.NewDataDir();
		// Port 0 lets the system pick a free port. The probe is stopped at once so the server can
		// bind that same port.
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// This is set before Main is constructed, so the game reads this server's address.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		server_ = new server.StandInServer(port, Path.Combine(AppContext.BaseDirectory, "serverdata"));
		server_.Start();
		new main.Main();
		LoginForm.SetKey();
	}

	public void Dispose()
	{
		server_.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
	}

	private static string Logged(Action run)
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		// The finally restores Console.Out even if run throws, so later output still reaches the
		// real console.
		try { run(); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	[Fact]
	public void NewsComesFromTheServerThenFromTheDeviceCopy()
	{
		NewsForm news = NewsForm.GetInstance();
		news.GetNewsData();
		Assert.True(news.isNewsActive());
		Assert.Equal(new[] { "Spring menu: strawberry pancakes are back.", "We are hiring hall staff." }, news.GetIntroList());
		Assert.Equal(new[] { 48, 40 }, new[] { news.GetBnrImgList()[0].GetHeight(), news.GetBnrImgList()[1].GetHeight() });

		// With the server stopped, the next fetch fails and the news comes back from the copy the
		// first fetch left on the device.
		server_.Stop();
		string log = Logged(() => news.GetNewsData());
		Assert.Contains("端末からお知らせ情報を復帰します", log);
		Assert.Equal("https://app.example/news/staff", news.GetUrlList()[1]);
		Assert.Equal(240, news.GetBnrImgList()[1].GetWidth());

		// A fresh data folder has no saved copy, and the server is still down, so no news can be
		// shown.
		TestGame.NewDataDir();
		Assert.Contains("表示できるお知らせ情報がありません", Logged(() => news.GetNewsData()));
	}

	/// <summary> Draws the store's button, then clicks it and lets the coroutines run out. </summary>
	private static void Click(int type)
	{
		Graphics g = new Graphics();
		LoginForm.DrawButton(g, 170, 0);
		Assert.Empty(g.matrices);
		// The point (175,5) lies inside the button drawn at (170,0).
		TouchEvent e = surface.GameView.GetInstance().Touch(type, 175, 5);
		LoginForm.OnTouchEvent(e);
		// Twenty frames give the coroutines started by the touch time to finish.
		for (int f = 0; f < 20; f++) UnityEngine.MonoBehaviour.RunFrame();
	}

	private static string LastUrl { get { return Canvas.openedUrls[Canvas.openedUrls.Count - 1]; } }

	[Fact]
	public void UnlinkedClickOpensLoginAndTheNextClickTheMyPage()
	{
		Assert.False(LoginForm.IsLogined());
		Click(TouchEvent.EVENT_CLICK);
		Assert.Contains("html/login.html?keyword1=", LastUrl);
		Assert.Contains("&keyword2=" + LoginForm.GetKey() + "&keyword3=", LastUrl);
		// The browser stand-in opened the login page, which linked the key: the next click finds the account.
		Click(TouchEvent.EVENT_CLICK);
		Assert.True(LoginForm.IsLogined());
		Assert.StartsWith(kairo.common.cfg.Config.KAIRO_ACOUNT_SERVER + "mypage.php?keyword=", LastUrl);
		string page = System.Text.Encoding.UTF8.GetString(kairo.unity.io.Http.Connect(LastUrl, null, false));
		Assert.Contains("Account " + LoginForm.GetUsrObjId(), page);
	}

	[Fact]
	public void FailingEncryptionShowsTheErrorCodeAndATapClosesIt()
	{
		// With the server down, the click fails at encryption and shows a dialog carrying the
		// error code.
		server_.Stop();
		while (form.FormManager.GetInstance().GetTopForm() != null) form.FormManager.GetInstance().Pop();
		Click(TouchEvent.EVENT_CLICK);
		form.SubForm dialog = (form.SubForm)form.FormManager.GetInstance().GetTopForm();
		Assert.Contains("(" + LoginForm.ENC_PID_ERR_01 + ")", dialog.msg_);
		// A tap on the dialog over the button closes it; nothing of the tap reaches the button.
		form.GameForm game = new form.GameForm();
		game.Touch(TouchEvent.EVENT_DOWN, 175, 5);
		game.Touch(TouchEvent.EVENT_CLICK, 175, 5);
		for (int f = 0; f < 20; f++) UnityEngine.MonoBehaviour.RunFrame();
		Assert.Null(form.FormManager.GetInstance().GetTopForm());
	}

	[Fact]
	public void LongPressOverFiveSecondsResetsTheLink()
	{
		Click(TouchEvent.EVENT_CLICK);
		Click(TouchEvent.EVENT_CLICK);
		Assert.True(LoginForm.IsLogined());
		int opened = Canvas.openedUrls.Count;
		// A press followed by a quick long click keeps the link. A long click 5.1 seconds later
		// resets it and opens exactly one URL, the login page.
		Click(TouchEvent.EVENT_DOWN);
		Click(TouchEvent.EVENT_LONG_CLICK);
		Assert.True(LoginForm.IsLogined());
		System.Threading.Thread.Sleep(5100);
		Click(TouchEvent.EVENT_LONG_CLICK);
		Assert.False(LoginForm.IsLogined());
		Assert.Equal(opened + 1, Canvas.openedUrls.Count);
		Assert.Contains("html/login.html?keyword1=", LastUrl);
	}
}
