using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Runs the whole program as the start program does (scene table, GameMain, frames, typed commands)
/// against the server stand-in in this process, on a free loopback port; each test gets an empty server.
/// </summary>
public abstract class AppTest : GameTest
{
	static GameServer.Server server;
	protected static GameServer.Server Server { get { return server; } }

	protected AppTest()
	{
		if (server == null)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer.Server();
			server.Start(port, null);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		}
		server.St = new GameServer.State();
		Environment.SetEnvironmentVariable("GAME_INVITABLE_FRIENDS", null);	// the platform friends a test names are its own
		GameServer.Server.Reseed(1);	// the server's draws (dice, fish lists, gacha) the same run after run
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 1");	// the start-up clip and the logo scene lead to the title
	}

	/// <summary>Runs typed commands as the start program reads them; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		var o = new StringWriter();
		foreach (string c in commands) Host.Commands.Run(c, o);
		return o.ToString();
	}

	protected string Screen() { return Run("screen"); }

	/// <summary>Another player, signed in with another id on another device.</summary>
	protected static GameServer.Account OtherPlayer(string nick)
	{
		Server.Handle("{\"comm\":4020,\"facebookid\":\"id-" + nick + "\",\"nickName\":\"" + nick + "\"}");
		return Server.St.Accounts.Last();
	}

	/// <summary>The open inbox's mail rows.</summary>
	protected static IEnumerable<MailItem> InboxMails()
	{
		return UnityEngine.Object.FindObjectsOfType<MailItem>().Where(m => m.name.StartsWith("InBox_Mail_item") && m.transform.parent != null);
	}

	/// <summary>A first start: the terms, the guest login and the nickname, to the lobby.</summary>
	protected string LogInAsNewGuest(string nick = "Angler1")
	{
		return Run("wait 10",
			"press TermPolicy.OnTogglePolicy Policy", "press TermPolicy.OnToggleTerm Term",
			"press FaceBookID_Login_NGUI.OnClickBtn_Login Guest_Btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn",
			"type nickInput " + nick, "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5");
	}
}
