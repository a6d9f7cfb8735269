// Stand-in for game-server.example, the game's server that DownLoad.cs talks to: create_user, CheckDate,
// UserLogin (login bonus) and GetJackpot. CheckCsv and the parameter files are in StandInServer.
using System;
using System.Collections.Specialized;
using System.Net;

namespace GameServer
{
	internal sealed class GameSite
	{
		//----------------------------------------------------------------
		// 定数
		private const string APP_PASSWORD = "APP_PASSWORD_PLACEHOLDER";	// pw that DownLoad sends
		private const int LOGIN_COIN = 50;			// login bonus of a plain day
		private const int LOGIN_MAGIC_DAYS = 5;		// every 5th login day (not a big one) pays magic points
		private const int LOGIN_MAGIC = 30;
		private const int BIG_BONUS_DAYS = 10;		// every 10th login day is a big bonus
		private const int BIG_BONUS_COIN = 500;
		internal const int JACKPOT_START = 1000;	// the prize of a fresh jackpot
		private const int JACKPOT_ADD = 100;		// added to the prize by each login day
		private const int JACKPOT_HOUR = 19;		// the daily draw (DownLoad.CheckDate)
		private const int DAY_START_HOUR = 4;		// the game's day starts at 04:00 (DownLoad.CheckDate)

		private StandInServer mServer;

		public GameSite(StandInServer server)
		{
			mServer = server;
		}

		public Reply Answer(HttpListenerRequest request, string path, NameValueCollection form)
		{
			DateTime now = DateTime.Now;
			if(path == "/app/index.php" && form["proc"] == "create_user")
			{
				return form["pw"] == APP_PASSWORD ? mServer.CreateUser(now) : Reply.Text("status=NG");
			}
			if(path != "/api/index.php")
			{
				return Reply.Status(404);
			}
			string mode = request.QueryString["mode"];
			if(mode == "CheckDate")
			{
				return Reply.Text(StandInServer.Stamp(now));
			}
			User user = mServer.FindUser(request.QueryString["user_id"], now);
			if(user == null)
			{
				return Reply.Status(404);
			}
			if(mode == "UserLogin")
			{
				return UserLogin(user, now);
			}
			if(mode == "GetJackpot")
			{
				SettleJackpot(user, now);
				// getCoin,nextGetCoin,loginNum,totalCoin
				string text = user.jackpotWon + "," + user.jackpotPool + "," + user.loginDays + "," + user.jackpotTotal;
				user.jackpotWon = 0;
				return Reply.Text(text);
			}
			return Reply.Status(404);
		}

		//----------------------------------------------------------------
		// ログインボーナス
		// loginDay,coin,magicPoint,nextCoin,nextMagicPoint,nextBigBonusDay,nectBigBonusCoin,nectBigBonusMagicPoint;
		// nextBigBonusDay is the days to go (LoginBonus shows "あと N 日で"). The first login of a game day counts a
		// day and pays; a later one the same day pays nothing (coin and magicPoint 0: DownLoad stores no bonus).
		private Reply UserLogin(User user, DateTime now)
		{
			SettleJackpot(user, now);
			DateTime day = now.AddHours(-DAY_START_HOUR).Date;
			bool first = user.lastLoginDay != day;
			if(first)
			{
				user.loginDays++;
				user.lastLoginDay = day;
				user.jackpotPool += JACKPOT_ADD;
				if(user.jackpotEntry == DateTime.MinValue)
				{
					user.jackpotEntry = now;
				}
			}
			int n = user.loginDays;
			int bigDay = (n / BIG_BONUS_DAYS + 1) * BIG_BONUS_DAYS;
			return Reply.Text(n + "," + (first ? LoginBonus(n) : "0,0") + "," + LoginBonus(n + 1) + ","
				+ (bigDay - n) + "," + LoginBonus(bigDay));
		}

		// coin,magicPoint of a login day
		private static string LoginBonus(int day)
		{
			if(day % BIG_BONUS_DAYS == 0)
			{
				return BIG_BONUS_COIN + ",0";
			}
			return day % LOGIN_MAGIC_DAYS == 0 ? "0," + LOGIN_MAGIC : LOGIN_COIN + ",0";
		}

		//----------------------------------------------------------------
		// ジャックポット
		// A user who logged in before a draw takes part in it; one draw in three is won (drawn from the user id
		// and the date, so the same draw always gives the same result), and a win pays the prize and restarts it.
		private static void SettleJackpot(User user, DateTime now)
		{
			DateTime draw = user.jackpotSettled.Date.AddHours(JACKPOT_HOUR);
			if(draw <= user.jackpotSettled)
			{
				draw = draw.AddDays(1);
			}
			for(; draw <= now; draw = draw.AddDays(1))
			{
				if(user.jackpotEntry == DateTime.MinValue || user.jackpotEntry > draw)
				{
					continue;
				}
				user.jackpotEntry = DateTime.MinValue;
				int seed = draw.Year * 10000 + draw.Month * 100 + draw.Day;
				foreach(char c in user.id)
				{
					seed = unchecked(seed * 31 + c);
				}
				if(new Random(seed).Next(3) == 0)
				{
					user.jackpotWon += user.jackpotPool;
					user.jackpotTotal += user.jackpotPool;
					user.jackpotPool = JACKPOT_START;
				}
			}
			user.jackpotSettled = now;
		}
	}
}
