using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameRun;

public class RewardSocialTests
{
	/// <summary>A player past the tutorials whose saved tasks for today are the given ones.</summary>
	static GameRun TodayWithTasks(GameRun game, params int[] taskIds)
	{
		// lastLoginTime is set to now, the same day, unlike the login award tests, which set a day
		// in the past.
		return game.EnterMenuPastTutorial(data =>
		{
			data.userInfo.lastLoginTime = DateTime.Now.ToString();
			data.EveryDayTaskIDs = new List<int>(taskIds);
		});
	}

	[Fact]
	public void WonStagesAdvanceTheStageTaskAndItsRewardIsClaimedOnce()
	{
		using (GameRun game = new GameRun())
		{
			// Task 1000 is the only task given; the asserts show it counts won stages toward 3.
			TodayWithTasks(game, 1000);
			UserInfo user = GameRunningData.m_pIns.userInfo;
			int gold = user.gold;

			// What the result screen of a won stage runs.
			StatisticsDialyAwardData.DailyInfo_Stage(false, 12);
			game.Do("tap Button_Reward", "tap Button_DailyAward", "wait 1");
			string screen = game.Screen();
			// After one won stage the panel shows 1 of 3.
			Assert.Contains("progress_com: 1", screen);
			Assert.Contains("progress_require: /3", screen);

			StatisticsDialyAwardData.DailyInfo_Stage(false, 5);
			StatisticsDialyAwardData.DailyInfo_Stage(false, 5);
			Assert.Equal(22, GameRunningData.m_pIns.taskSchedule.killZombieCounts);
			// Third won stage done, so the reward can be claimed; 300 gold is added.
			game.Do("tap Button_DailyAward", "wait 1", "tap Button_GetReward", "wait 1");
			Assert.Equal(gold + 300, user.gold);

			// Claimed: the task is gone from the list, also after a restart.
			game.Do("tap Button_DailyAward", "wait 1");
			Assert.DoesNotContain("Button_GetReward", game.Screen());
			using (GameRun again = game.Restart())
			{
				again.EnterMenu().Do("tap Button_Reward", "tap Button_DailyAward", "wait 1");
				Assert.DoesNotContain("Button_GetReward", again.Screen());
				Assert.Equal(gold + 300, GameRunningData.m_pIns.userInfo.gold);
				// The count of won stages, 3, is kept across the restart.
				Assert.Equal(3, GameRunningData.m_pIns.taskSchedule.completeAnyStageTimes);
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void ANewDayShowsTheLoginAwardAndGivesItOnce()
	{
		using (GameRun game = new GameRun())
		{
			// Yesterday's login with 2 days in a row makes today the third.
			game.EnterMenuPastTutorial(data =>
			{
				data.userInfo.lastLoginTime = DateTime.Now.AddDays(-1).ToString();
				data.userInfo.gold = 50;
				data.userInfo.persistenceLoginDays = 2;
				data.userInfo.totalLoginDays = 5;
			});
			// The third day in a row (100 + 3 × 50 coins) and the sixth in all.
			UserInfo user = GameRunningData.m_pIns.userInfo;
			Assert.Contains("text_GetGoldCoins_2: 250", game.Screen());
			// The award is added on entering the menu, before the confirm tap: 50 + 250 = 300.
			Assert.Equal(300, user.gold);
			Assert.Equal(3, user.persistenceLoginDays);
			Assert.Equal(6, user.totalLoginDays);
			game.Do("tap Button_ConfirmReward");
			Assert.DoesNotContain("Button_ConfirmReward", game.Screen());

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.DoesNotContain("Button_ConfirmReward", again.Screen());
				// After the restart, gold and total days are unchanged, so the award is not given
				// a second time on the same day.
				Assert.Equal(300, GameRunningData.m_pIns.userInfo.gold);
				Assert.Equal(6, GameRunningData.m_pIns.userInfo.totalLoginDays);
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void AMissedDayRestartsTheConsecutiveLoginDaysAndANewMonthItsMonthDays()
	{
		using (GameRun game = new GameRun())
		{
			// Two days before this month began: a day was missed, and it was last month.
			game.EnterMenuPastTutorial(data =>
			{
				data.userInfo.lastLoginTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-2).ToString();
				data.userInfo.persistenceLoginDays = 4;
				data.userInfo.monthLoginDays = 9;
				data.userInfo.totalLoginDays = 12;
			});
			UserInfo user = GameRunningData.m_pIns.userInfo;
			// The chain of consecutive days starts again at 1 and the month count at 1; the total
			// still grows, 12 to 13.
			Assert.Equal(1, user.persistenceLoginDays);
			Assert.Equal(1, user.monthLoginDays);
			Assert.Equal(13, user.totalLoginDays);
			// With the chain back at 1, the award is 100 + 1 × 50 = 150.
			Assert.Contains("text_GetGoldCoins_2: 150", game.Screen());
		}
	}

	[Fact]
	public void ATutorialPlayersDailyTasksAndTheirCountsStayTheSameAfterARestartThatDay()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenu();
			Assert.True(GameRunningData.m_pIns.userInfo.tutorialProgress >= 0);
			// A copy of today's tasks, since the list object itself is replaced after the restart.
			List<int> tasks = new List<int>(GameRunningData.m_pIns.EveryDayTaskIDs);
			Assert.NotEmpty(tasks);
			// What the result screen of a won stage runs.
			StatisticsDialyAwardData.DailyInfo_Stage(false, 7);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(tasks, GameRunningData.m_pIns.EveryDayTaskIDs);
				// The 7 kills and one won stage from before the restart are still counted.
				Assert.Equal(7, GameRunningData.m_pIns.taskSchedule.killZombieCounts);
				Assert.Equal(1, GameRunningData.m_pIns.taskSchedule.completeAnyStageTimes);
			}
		}
	}

	[Fact]
	public void AFriendIsFoundInvitedAcceptedAndDeleted()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			game.Do("tap Button_Others_Dark", "wait 1", "tap Button_SearchFriend");
			// Opening the social panel has logged the player in, so an id exists for searching.
			Assert.NotEqual(string.Empty, GameRunningData.m_pIns.userInfo.userId);

			game.Do("type textField_FriendID 1234", "tap Button_Search");
			// An id of 4 digits is rejected before any search; the 5-digit 99999 reaches the
			// server and finds no one.
			Assert.Contains(GlobalText.SearchFriend_NotFriendLength, game.Screen());
			game.Do("tap Dialog_Yes", "type textField_FriendID 99999", "tap Button_Search", "wait 1");
			Assert.Contains(GlobalText.Social_Search_NoPlayer, game.Screen());
			string name = "Friend" + DateTime.Now.Ticks;
			// NewPlayer returns the id of the new account, and the search finds it under the name
			// given.
			string other = NewPlayer(name);
			game.Do("tap Dialog_Yes", "type textField_FriendID " + other, "tap Button_Search", "wait 1");
			Assert.Equal(name, SocialManager.singleton.searchFriendInfo.name);
			game.Do("tap Button_AddFriend", "wait 1", "tap Dialog_Yes");

			// The other side's game finds the request at its login and accepts; the list shows the friend
			// when the panel is opened again.
			string me = GameRunningData.m_pIns.userInfo.userId;
			// The other player logs in by id with type=1; the reply names this player's id, the
			// pending request, and add_friend.php accepts it.
			Assert.Contains("\"id\":\"" + me + "\"", Post("login_player.php", "name=" + other + "&password=&type=1"));
			Post("add_friend.php", "uid=" + other + "&friendid=" + me);
			// Leaving and reopening the social panel reloads the friend list from the server.
			game.Do("tap Button_Stage_Dark", "tap Button_Others_Dark", "wait 1", "tap Button_MyFriend");
			Assert.True(GameRunningData.m_pIns.friends.ContainsKey(other));
			Assert.Contains("text_friendCounts: 1/", game.Screen());

			// Selects the friend's list entry, as a tap on it would, so the delete acts on it.
			ScrollListManager.instance.Invoke_WeaponSpiritClick(other);
			game.Do("tap Button_DeleteFriend", "tap Dialog_Yes", "wait 1");
			Assert.Empty(GameRunningData.m_pIns.friends);
			game.Do("tap Button_Stage_Dark", "tap Button_Others_Dark", "wait 1");
			Assert.Empty(GameRunningData.m_pIns.friends);
			// The console writes "no active button" when a tap finds nothing to press; its absence
			// shows every tap hit.
			Assert.DoesNotContain("no active button", game.Output.ToString());
		}
	}

	static string NewPlayerAsking(string me)
	{
		string id = NewPlayer();
		// Posts a request from the new player (idp) to the given player (idt), and returns the
		// requester's id.
		Post("friend_request.php", "idp=" + id + "&idt=" + me);
		return id;
	}

	[Fact]
	public void FriendRequestsAreAcceptedAndRefused()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			game.Do("tap Button_Others_Dark", "wait 1");
			string me = GameRunningData.m_pIns.userInfo.userId;
			string accepted = NewPlayerAsking(me);
			string refused = NewPlayerAsking(me);

			game.Do("tap Button_Stage_Dark", "tap Button_Others_Dark", "wait 1");
			// Both requests show, in the friend panel's count and in the menu badge.
			Assert.Contains("friendRequestCounts: 2", game.Screen());
			Assert.Contains("text_RequestCounts: 2", game.Screen());
			game.Do("tap Button_FriendRequest");
			ScrollListManager.instance.Invoke_WeaponSpiritClick(accepted);
			game.Do("tap Button_AgreeRequest", "wait 1", "tap Dialog_Yes");
			ScrollListManager.instance.Invoke_WeaponSpiritClick(refused);
			game.Do("tap Button_RefuseRequest", "wait 1");

			game.Do("tap Button_Stage_Dark", "tap Button_Others_Dark", "wait 1");
			// Only the accepted player is a friend, and no request is left pending.
			Assert.Equal(new[] { accepted }, GameRunningData.m_pIns.friends.Keys);
			Assert.Empty(GameRunningData.m_pIns.friendsRequest);
			// The menu's badge goes with its number.
			Assert.Null(GameRun.Line(game.Screen(), "text_RequestCounts"));
			Assert.DoesNotContain("no active button", game.Output.ToString());
		}
	}

	[Fact]
	public void VolumeIsKeptAfterARestart()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			game.Do("tap Button_Others_Dark", "tap Button_Music", "wait 0.1", "tap Button_MusicAdd", "tap Button_AudioReduce");
			// One tap each leaves music at 0.6 and sound at 0.4.
			Assert.Contains("slider_MusicVolum = 0.6", game.Screen());
			Assert.Equal(0.6f, AudioManager.m_pIns.musicVolume, 3);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu().Do("tap Button_Others_Dark", "tap Button_Music", "wait 0.1");
				string screen = again.Screen();
				// Both slider values and the sound volume come back after the restart.
				Assert.Contains("slider_MusicVolum = 0.6", screen);
				Assert.Contains("slider_AudioVolum = 0.4", screen);
				Assert.Equal(0.4f, AudioManager.m_pIns.soundVolume, 3);
			}
		}
	}

	[Fact]
	public void ASoundPlaysAtTheSoundVolumeSet()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			game.Do("tap Button_Others_Dark", "tap Button_Music", "wait 0.1", "tap Button_AudioReduce", "wait 2", "tap Button_MusicAdd");
			// Array.Find takes the first AudioSource still playing after the last tap; the test
			// expects it at the reduced 0.4.
			AudioSource played = Array.Find(SoundController.m_pIns.gameObject.GetComponents<AudioSource>(), source => source.isPlaying);
			Assert.Equal(0.4f, played.volume, 3);
		}
	}

	[Fact]
	public void PasswordLengthIsCheckedAndTheBagExpansionCostsGems()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial(data => data.userInfo.gem = 100);
			game.Do("tap Button_Others_Dark", "tap Button_AccountBinding", "type new_Pwd abcde", "tap Button_ChangePwd");
			// Five characters are refused; eight are accepted and stored in PlayerPrefs.
			Assert.Contains(GlobalText.ModifyPwd_Length, game.Screen());
			game.Do("tap Dialog_Yes", "type new_Pwd abcdefgh", "tap Button_ChangePwd");
			Assert.Contains(GlobalText.Modify_Password_Success, game.Screen());
			Assert.Equal("abcdefgh", PlayerPrefs.GetString("Password"));

			UserInfo user = GameRunningData.m_pIns.userInfo;
			// The bag limit is read before expanding, to compare after.
			int cap = GameConstant.GetPackage_UpperLimit(user.level, user.bagEnlageTimes);
			game.Do("tap Dialog_Yes", "tap Button_Back", "tap Button_ExpandPackage", "tap Button_SureExpand");
			// The expansion costs 40 of the 100 gems and raises the limit by OnceExpandCount.
			Assert.Equal(60, user.gem);
			Assert.Equal(cap + GameConstant.OnceExpandCount, GameConstant.GetPackage_UpperLimit(user.level, user.bagEnlageTimes));
			Assert.Contains("expand_Line2: ", game.Screen());
			Assert.DoesNotContain("no active button", game.Output.ToString());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void TheReviewRequestOfAWonStageGivesThreeGems()
	{
		using (GameRun game = new GameRun())
		{
			// A won stage from chapter 4 on asks for the review (ResultManager).
			game.EnterMenuPastTutorial(data => data.isShowCommentPanel = true);
			int gem = GameRunningData.m_pIns.userInfo.gem;
			// The player's server account comes with the other panel (SocialManager.LoginServer).
			game.Do("tap Button_Others_Dark", "wait 1", "tap Button_Comment5Star", "wait 1");
			// The reward adds exactly 3 gems, and the review button is removed afterwards.
			Assert.Contains(GlobalText.Get_Three_Gem, game.Screen());
			Assert.Equal(gem + 3, GameRunningData.m_pIns.userInfo.gem);
			Assert.DoesNotContain("Button_Comment5Star", game.Screen());
		}
	}

	[Fact]
	public void EscapeAsksToQuit()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			game.Do("key escape");
			Assert.Contains(GlobalText.QuitGame_Content, game.Screen());
			game.Do("tap Dialog_Yes");
			// Confirming the quit dialog only sets QuitRequested on the engine loop.
			Assert.True(EngineLoop.QuitRequested);
		}
	}
}
