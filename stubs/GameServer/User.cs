// Stand-in for the game's servers (stubs/GameServer): what the servers keep about one user.
using System;
using System.Collections.Generic;

namespace GameServer
{
	internal sealed class User
	{
		//----------------------------------------------------------------
		// 登録
		public string id;						// app_uid: "usr" + 9 digits (the game shows id.Substring(3))
		public string token;					// access_token; null for an id met before it was created here

		//----------------------------------------------------------------
		// ログインボーナス
		public int loginDays;					// game days with a login
		public DateTime lastLoginDay;			// the game day (starting 04:00) of the last login

		//----------------------------------------------------------------
		// ジャックポット (a draw every day at 19:00)
		public int jackpotPool = GameSite.JACKPOT_START;	// the prize of the next draw
		public int jackpotWon;					// won since the last GetJackpot
		public int jackpotTotal;				// won in all
		public DateTime jackpotSettled;			// draws up to this time are done
		public DateTime jackpotEntry;			// first login not yet drawn (MinValue: none)

		//----------------------------------------------------------------
		// 特典
		public List<Present> presents = new List<Present>();
		public HashSet<string> friendsUsed = new HashSet<string>();		// ids whose friend code this user entered
		public HashSet<string> specialUsed = new HashSet<string>();		// special codes this user used

		public User(string id, string token, DateTime now)
		{
			this.id = id;
			this.token = token;
			jackpotSettled = now;
		}

		public User()		// read from the state file
		{
		}
	}
}
