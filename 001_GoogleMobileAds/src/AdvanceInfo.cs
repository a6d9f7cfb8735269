/*
 * Keeps the "Csv/AdvanceInfo" rows in one static CsvBase. Any getter loads them on first use, and
 * callers may also load them through the public Init. Lookups are by id (first match) or by group
 * (every match).
 */
using UnityEngine;
using System.Collections;


public static class AdvanceInfo
{
	private static CsvBase	csvBase;

	static AdvanceInfo()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
		csvBase.Load("Csv/AdvanceInfo");
    }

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
	/// Collects every row whose "group" cell parses to group, in table order. If loading still
	/// leaves no table, it logs and returns an empty list instead of throwing.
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
			// Returns 0 instead of throwing when the load produced no table.
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}
}
