/*
 * Loads "Csv/NextHitAnimResInfo" on first use or through the public Init. Rows are looked up by id
 * or gathered by group.
 */
using UnityEngine;
using System.Collections;

public static class NextHitAnimResInfo
{
	private static CsvBase	csvBase;
	
	static NextHitAnimResInfo()
	{
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public static void Init()
	{
		csvBase.Load("Csv/NextHitAnimResInfo");
	}
	
	/// <summary>
	/// Returns the first row whose "id" parses to index, or null.
	/// </summary>
	public static Hashtable GetInfo(int index)
	{
		if (csvBase.arrayTables == null) {
			Init ();
		}
		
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
	
	/// <summary>
	/// Logs and returns an empty list if loading left no table; otherwise it collects every row of
	/// the group in file order.
	/// </summary>
	public static ArrayList GetInfoFromGroup(int group)
	{
		if (csvBase.arrayTables == null) {
			Init();
		}
		
		if (csvBase.arrayTables == null) {
			Debug.Log("GetInfoFromGroup:arrayTable is empty.");
			return new ArrayList();
		}
		
		ArrayList retList = new ArrayList();
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["group"] as string;
			int val = int.Parse(s);
			if (val == group) {
				retList.Add(table);
			}
		}
		return retList;
	}
	
	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}
}
