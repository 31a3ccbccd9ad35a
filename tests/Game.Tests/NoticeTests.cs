/*
 * Checks what the client shows from the server's start state: notices, maintenance and version
 * updates. Each test edits Server.St, then Restart boots the app again and waits so the start
 * reads that state anew. Shown tells which notice the popup holds, so the tests can follow the
 * notice queue across clicks and restarts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>What the server state says at the start: notices, maintenance and updates.</summary>
public class NoticeTests : AppTest
{
	/// <summary>A start that reads the server's state anew.</summary>
	void Restart()
	{
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 15");
	}

	static int Shown(NoticeMgr nm)
	{
		// Gives the nIndex at the current position while the popup is active, else 0. The notices
		// here are numbered from 1, so 0 means none is shown.
		return nm.NoticePopupPanel.gameObject.activeSelf ? nm.NoticeList[nm.m_iCurrentIndex].nIndex : 0;
	}

	[Fact]
	public void NoticesShowOneByOneAndOneTickedNoMoreTodayIsSkippedUntilTheMenuReplaysThem()
	{
		LogInAsNewGuest();
		for (int i = 1; i <= 2; i++)
			Server.St.Notices.Add(new Dictionary<string, object> { { "nIndex", i }, { "bodyURL", "http://notice.example/" + i + ".png" }, { "action", 0 },
				{ "redirectURL", "" }, { "stTime", 1700000000000 }, { "endTime", 1900000000000 } });
		Restart();
		NoticeMgr nm = NoticeMgr.Instance();
		Assert.Equal(1, Shown(nm));
		Assert.Contains("Don't show today", Screen());
		// Ticking no more today on notice 1 moves on to notice 2.
		Run("press NoticeMgr.OnClickNoMorreToday");
		Assert.Equal(2, Shown(nm));
		Run("press NoticeMgr.OnClickClose");
		Assert.Equal(0, Shown(nm));
		Restart();
		nm = NoticeMgr.Instance();
		// After the restart notice 1 stays hidden as ticked, so notice 2 comes first.
		Assert.Equal(2, Shown(nm));
		// The events entry of the side menu replays all notices from 1, and without the no-more
		// option.
		Run("press NoticeMgr.OnClickClose", "press EtcButton2.OnClickEtc 197_etc_btn", "press EtcButton2.OnClickEtc 150_Event_btn");
		Assert.Equal(1, Shown(nm));
		Assert.False(nm.noticeItemPanel.goNoMore.activeSelf);
	}

	void Maintenance(int ret)
	{
		Server.St.Maintenance = ret;
		Server.St.MaintenanceData = new Dictionary<string, object> { { "server_msg", "Maintenance" }, { "server_long_msg", "Back soon" },
			{ "URL", "http://cafe.example/" }, { "start_time", 1700000000000 }, { "end_time", 1700003600000 } };
		Restart();
	}

	[Fact]
	public void MaintenanceBlocksTheLoginWithItsTimesOrAsALoginBlockWithout()
	{
		LogInAsNewGuest();
		Maintenance(90);
		string screen = Screen();
		Assert.Contains("Maintenance(Clone)/mTitle: Maintenance", screen);
		Assert.Contains("Maintenance(Clone)/mContent: Notice:Back soon", screen);
		Assert.Contains("Maintenance(Clone)/startDate: Maintenance starts:" + FPTimeZone.GetDate(1700000000000), screen);
		Assert.Contains("Maintenance(Clone)/goAskBtnLabel: Contact us", screen);
		Assert.DoesNotContain("Login_Btn_grp", screen);
		Run("press Maintenance.OnBtn OKBtn");
		Assert.True(EngineHost.QuitRequested);
		// Code 81 shows the long message alone, without the Notice prefix or the start date.
		Maintenance(81);
		screen = Screen();
		Assert.Contains("Maintenance(Clone)/mContent: Back soon", screen);
		Assert.DoesNotContain("startDate", screen);
	}

	[Fact]
	public void AnUpdateCanBeLeftForLaterUnlessItIsForced()
	{
		LogInAsNewGuest();
		Server.St.Version = 105;
		Restart();
		Assert.Contains("Maintenance(Clone)/labUpdate: A new version is out. Update now?", Screen());
		Run("press Maintenance.OnBtn XBtn_update", "wait 15");
		Assert.Contains("scene: SceneMapSelect_New", Screen());
		// Once forced, the same close button quits instead of going on to map select.
		Server.St.ForceUpdate = 1;
		Restart();
		Assert.Contains("1.0.5", Object.FindObjectOfType<Maintenance>().labUpdate.text);
		Run("press Maintenance.OnBtn XBtn_update");
		Assert.True(EngineHost.QuitRequested);
	}
}
