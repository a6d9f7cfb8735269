/*
 * Loads "Csv/NextHitAnimeInfo" on first use. Each row carries "id", "group", "finish" and
 * "loopStart" cells, and the boolean cells are read with bool.Parse. Queries count rows by their
 * finish flag, list a group's rows, or find the id of a group's first loop-start row.
 */
using UnityEngine;
using System.Collections;

public static class NextHitAnimeInfo
{
	private static CsvBase	csvBase;
	
	static NextHitAnimeInfo()
	{
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public static void Init()
	{
		csvBase.Load("Csv/NextHitAnimeInfo");
	}
	
	/// <summary>
	/// Returns the first row whose "id" equals index, or null.
	/// </summary>
	public static Hashtable GetInfo(int index)
	{
		if(csvBase.arrayTables == null) Init();
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["id"] as string;
			int val = int.Parse(s);
			if (val == index) {
				return table;
			}
		}
		return null;
	}

	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}

	//終了状態が指定と一致するものの数を返す
	public static int GetCountFromFinish(bool finish)
	{
		// bool.Parse accepts "True" or "false" in any letter case and throws on anything else,
		// such as "1".
		if(csvBase.arrayTables == null) Init();
	
		int ret = 0;
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["finish"] as string;
			bool b = (bool)bool.Parse(s);
			if(b == finish) ret++;
		}

		return ret;
	}
	
	/// <summary>
	/// Collects every row whose "group" equals groupId, in table order; the list is empty if none
	/// do.
	/// </summary>
	public static ArrayList GetInfoFromGroup(int groupId)
	{
		ArrayList pArray = new ArrayList();
	
		if(csvBase.arrayTables == null) Init();

		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["group"] as string;
			int s2 = int.Parse(s);
			if (s2 == groupId) {
				pArray.Add(table);
			}
		}

		return pArray;
	}

	//指定したグループIDの最初のループ開始ポイントを探す
	public static int GetLoopStartIndexFromGroup(int groupId)
	{
		// Parses the group, loopStart and id cells of each row before comparing, so every row up
		// to the match needs all three cells to be valid. Returns that row's id, or -1 when the
		// group has no loop-start row.
		if(csvBase.arrayTables == null) Init();
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s1 = table["group"] as string;
			string s2 = table["loopStart"] as string;
			string s3 = table["id"] as string;

			int n1 = (int)int.Parse(s1);
			bool b1 = (bool)bool.Parse(s2);
			int n2 = (int)int.Parse(s3);

			if (n1 == groupId && b1) {
				return n2;
			}
		}
		return -1;
	}
}
