/*
 * Loads the "Csv/ItemShopList" resource into a static CsvBase on first access. Shop entries are
 * found either by numeric id or by their "itemId" string.
 */
using UnityEngine;
using System.Collections;
using System;


public static class ItemShopListInfo
{
	private static CsvBase	csvBase;

	static ItemShopListInfo()
	{
		csvBase = new CsvBase();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/ItemShopList");
    }

	/// <summary>
	/// Returns the first row whose "id" equals index, or null.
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
	/// Matches "itemId" with string.Equals, exactly and case-sensitively, and returns the first
	/// such row or null.
	/// </summary>
	public static Hashtable GetInfoFromItemId(string itemId)
	{
		if (csvBase.arrayTables == null) {
			Init ();
		}
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["itemId"] as string;
			if (s.Equals(itemId)) {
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

}
