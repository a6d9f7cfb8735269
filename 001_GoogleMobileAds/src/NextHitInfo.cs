/*
 * Loads "Csv/NextHitInfo" lazily and returns single rows, chosen either by id or as the first row
 * of a group.
 */
using UnityEngine;
using System.Collections;

public static class NextHitInfo
{
	private static CsvBase	csvBase;
	
	static NextHitInfo()
	{
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	private static void Init()
	{
		csvBase.Load("Csv/NextHitInfo");
	}
	
	/// <summary>
	/// 必殺コンボデータ一個を取得
	/// </summary>
	public static Hashtable GetInfo(int index)
	{
		// Returns the first row whose "id" parses to index, or null.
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
	


	//グループ単位でコンボデータを取得する ---
	public static Hashtable GetInfoFromGroup(int groupId)
	{
		// Unlike the list-returning group lookups elsewhere, this returns only the earliest row of
		// the group, or null.
		if(csvBase.arrayTables == null) Init();
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["group"] as string;
			if(int.Parse(s) == groupId)
			{
				return table;
			}
		}
		//無かったので、nullを返す
		return null;
	}
}
