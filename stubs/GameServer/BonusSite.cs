// Stand-in for bonus-server.example, the presents server that Privilege.cs talks to: create_user,
// remuneration_check, update_present, inp_check_present_friends (key=value lines) and SpecialPresent
// (codes from Data/SpecialCodes.txt).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace GameServer
{
	internal sealed class BonusSite
	{
		//----------------------------------------------------------------
		// 定数
		private const string API_PASSWORD = "YOUR_API_PASSWORD";	// pw that Privilege sends
		private const string COIN = "m_coin";		// item_no of coins; any other item_no is magic points
		private const string MAGIC = "m_magic";
		internal const string INSTALL_ITEM = COIN;	// the first-start present of every new user
		internal const int INSTALL_CNT = 100;
		private const int FRIEND_COIN = 300;		// to the user who enters a friend code
		private const int FRIEND_MAGIC = 30;		// to the owner of the code, at their next remuneration_check

		private StandInServer mServer;

		public BonusSite(StandInServer server)
		{
			mServer = server;
		}

		public Reply Answer(HttpListenerRequest request, string path, NameValueCollection form)
		{
			if(path == "/api/index.php" && request.QueryString["mode"] == "SpecialPresent")
			{
				return SpecialPresent(request.QueryString["user_id"], request.QueryString["password"]);
			}
			if(path != "/app/index.php")
			{
				return Reply.Status(404);
			}
			// a field sent twice keeps its last value, as on a PHP server (Privilege adds remuneration_check's
			// fields to the form it sent create_user with)
			foreach(string key in form.AllKeys)
			{
				string[] values = form.GetValues(key);
				form[key] = values[values.Length - 1];
			}
			if(form["pw"] != API_PASSWORD)
			{
				return Reply.Text("status=NG");
			}
			if(form["proc"] == "create_user")
			{
				return mServer.CreateUser(DateTime.Now);
			}
			User user = mServer.FindUserByToken(form["access_token"]);
			if(user == null)
			{
				return Reply.Text("status=NG");
			}
			switch(form["proc"])
			{
				case "remuneration_check":
					// the oldest present waiting for the user (friend-code presents wait for update_present)
					foreach(Present present in user.presents)
					{
						if(!present.received && present.friendId == null)
						{
							return Ok(present);
						}
					}
					return Reply.Text("status=NG");
				case "inp_check_present_friends":
					return CheckFriend(user, form["friends_code"], form["app_code"]);
				case "update_present":
					return UpdatePresent(user, form["present_code"]);
			}
			return Reply.Text("status=NG");
		}

		//----------------------------------------------------------------
		// フレンドコード
		// Privilege: status NG with friends_status NG shows "not found", with friends_status OK "already".
		private Reply CheckFriend(User user, string friendsCode, string appCode)
		{
			User owner = mServer.FindUserByFriendCode(friendsCode, appCode);
			if(owner == null || owner == user)
			{
				return Reply.Text("status=NG\nfriends_status=NG");
			}
			if(user.friendsUsed.Contains(owner.id))
			{
				return Reply.Text("status=NG\nfriends_status=OK");
			}
			Present present = new Present(mServer.NewPresentCode(), COIN, FRIEND_COIN, owner.id);
			user.presents.Add(present);
			return Ok(present);
		}

		private Reply UpdatePresent(User user, string code)
		{
			Present present = user.presents.Find(p => p.code == code);
			if(present == null)
			{
				return Reply.Text("status=NG\nfriends_status=NG");
			}
			if(present.received || (present.friendId != null && user.friendsUsed.Contains(present.friendId)))
			{
				return Reply.Text("status=NG\nfriends_status=OK");
			}
			present.received = true;
			if(present.friendId != null)
			{
				user.friendsUsed.Add(present.friendId);
				mServer.FindUser(present.friendId, DateTime.Now).presents.Add(new Present(mServer.NewPresentCode(), MAGIC, FRIEND_MAGIC, null));
			}
			return Ok(present);
		}

		private static Reply Ok(Present present)
		{
			return Reply.Text("status=OK\nfriends_status=OK\npresent_code=" + present.code + "\nitem_no=" + present.itemNo + "\nitem_cnt=" + present.itemCnt);
		}

		//----------------------------------------------------------------
		// 特典コード: "<coins>,<magic>"; "0,0" when the user has used the code (Privilege: already received);
		// "error" for an unknown code or user; "unset password." for no code.
		private Reply SpecialPresent(string userId, string code)
		{
			code = (code ?? string.Empty).Trim();
			if(code.Length == 0)
			{
				return Reply.Text("unset password.");
			}
			User user = mServer.FindUser(userId, DateTime.Now);
			if(user == null)
			{
				return Reply.Text("error");
			}
			string[] lines = File.ReadAllLines(Path.Combine(StandInServer.DataDir, "SpecialCodes.txt"));
			for(int i = 1; i < lines.Length; i++)		// line 0: code,coin,magic
			{
				string[] cells = lines[i].Split(',');
				if(cells.Length == 3 && cells[0].Trim() == code)
				{
					return Reply.Text(user.specialUsed.Add(code) ? cells[1].Trim() + "," + cells[2].Trim() : "0,0");
				}
			}
			return Reply.Text("error");
		}
	}
}
