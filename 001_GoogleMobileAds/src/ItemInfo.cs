/*
 * Lazily loads "Csv/ItemInfo". It looks items up by id and splits an item's "idString" cell into
 * its '-' separated parts.
 */
using UnityEngine;
using System.Collections;
using System;


public static class ItemInfo
{
	private static CsvBase	csvBase;

	static ItemInfo()
	{
		csvBase = new CsvBase();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/ItemInfo");
    }

	/// <summary>
	/// Returns the earliest row with a matching "id", or null.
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
	
	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}

	/// <summary>
	/// Returns null for an unknown item. An empty "idString" falls back to the index itself, so
	/// item 7 gives ["7"]; "12-34" gives ["12", "34"]. The parts stay strings.
	/// </summary>
	public static ArrayList GetItemIdString(int index)
	{
		Hashtable info = GetInfo(index);
		if (info == null) {
			return null;
		}
		
		string idStr = info["idString"] as string;
		if (idStr.Length == 0) {
			idStr = index.ToString ();
		}
		
		string[] strs = idStr.Split ('-');
		
		ArrayList arr = new ArrayList();
		foreach (string s in strs) {
			arr.Add (s);
		}
		
		return arr;
	}
}
