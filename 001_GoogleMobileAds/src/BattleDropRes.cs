/*
 * Loads "Csv/BattleDropRes" into a static CsvBase on first access. Rows can then be looked up by
 * id, which returns one row, or filtered by group, which returns a list.
 */
using UnityEngine;
using System.Collections;


public static class BattleDropRes
{
	private static CsvBase	csvBase;

	static BattleDropRes()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/BattleDropRes");
    }
	
	/// <summary>
	/// Returns the first row whose "id" parses to index, or null if none does; a non-numeric id
	/// cell makes int.Parse throw.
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
	/// Every row in the group is added in table order, so rows from this list can be matched
	/// against GetInfo results by reference.
	/// </summary>
	public static ArrayList GetInfoFromGroup(int group)
	{
		if (csvBase.arrayTables == null) {
			Init();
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
