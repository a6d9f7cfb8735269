/*
 * Loads "Csv/ItemObjectInfo" on first use. It finds rows by id and maps an ITEM_OBJ_TYPE plus a
 * sub-index to the row's "resName" cell.
 */
using UnityEngine;
using System.Collections;


public static class ItemObjectInfo
{
	private static CsvBase	csvBase;

	static ItemObjectInfo()
	{
		csvBase = new CsvBase();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/ItemObjectInfo");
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

	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}

	/// <summary>
	/// A row matches only when both its "itemType" cell, cast to ITEM_OBJ_TYPE, and its
	/// "itemTypeSubIndex" cell equal the arguments. Both cells are parsed on every row scanned, and
	/// string.Empty is returned when nothing matches.
	/// </summary>
	public static string GetItemObjResName(ITEM_OBJ_TYPE type, int subIndex)
	{
		if (csvBase.arrayTables == null) {
			Init();
		}
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			ITEM_OBJ_TYPE t = (ITEM_OBJ_TYPE)int.Parse(table["itemType"] as string);
			int i = int.Parse(table["itemTypeSubIndex"] as string);
			if (t == type && i == subIndex) {
				return table["resName"] as string;
			}
		}
		return string.Empty;

	}

}
