// Stand-in for the game's servers (stubs/GameServer): one HTTP answer.
using System.Text;

namespace GameServer
{
	internal sealed class Reply
	{
		public int status;
		public string type;
		public byte[] body;

		public Reply(int status, string type, byte[] body)
		{
			this.status = status;
			this.type = type;
			this.body = body;
		}

		public static Reply Text(string text)
		{
			return new Reply(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
		}

		public static Reply Status(int status)
		{
			return new Reply(status, "text/plain; charset=utf-8", new byte[0]);
		}
	}
}
