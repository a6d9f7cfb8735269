// Stand-in for the game's servers (stubs/GameServer): a present waiting for a user on bonus-server.example.
namespace GameServer
{
	internal sealed class Present
	{
		public string code;				// present_code
		public string itemNo;			// item_no: "m_coin" (coins) or "m_magic" (magic points)
		public int itemCnt;				// item_cnt
		public string friendId;			// the owner of the friend code it pays for; null: the user's own present
		public bool received;

		public Present(string code, string itemNo, int itemCnt, string friendId)
		{
			this.code = code;
			this.itemNo = itemNo;
			this.itemCnt = itemCnt;
			this.friendId = friendId;
		}
	}
}
