/*
 * Holds the "Csv/OffLine/SlotInfo" rows. Any getter loads them on first use, and calling the
 * public Init again discards them and reloads. Rows are looked up by id or collected by group.
 */
using UnityEngine;
using System.Collections;


public static class OffLineSlotInfo
{
	private static CsvBase	csvBase;

	static OffLineSlotInfo()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
		// Clears and nulls the rows already loaded, so a repeated Init reloads from scratch
		// instead of reusing old data.
		if(csvBase != null && csvBase.arrayTables != null && csvBase.arrayTables.Count > 0)
		{
			csvBase.arrayTables.Clear();
			csvBase.arrayTables = null;
		}
		csvBase.Load("Csv/OffLine/SlotInfo");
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
	/// Logs and returns an empty list when loading still yields no table; otherwise it returns
	/// every row of the group in table order.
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
