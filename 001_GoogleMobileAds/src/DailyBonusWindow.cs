/*
 * Holds a table built by ExternalLoad from SaveManager.dailyWindowState. Each getter and Count
 * calls Init with that state when no table is loaded yet, and a direct Init(param) replaces the
 * rows. If loading still yields nothing, the getters log and return null or an empty list instead
 * of throwing.
 */
using UnityEngine;
using System.Collections;

public static class DailyBonusWindow
{
	private static CsvBase csvBase;
	static DailyBonusWindow()
	{
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// Empties and nulls any current rows before ExternalLoad, so repeated calls replace the data
	/// instead of adding to it.
	/// </summary>
	public static void Init(string param)
	{
		if(csvBase != null && csvBase.arrayTables != null && csvBase.arrayTables.Count > 0)
		{
			csvBase.arrayTables.Clear();
			csvBase.arrayTables = null;
		}
		csvBase.ExternalLoad(param);
	}
	
	/// <summary>
	/// Loads from the saved window state if needed, then returns the first row whose "id" equals
	/// index. Returns null when no table could be loaded or no id matches.
	/// </summary>
	public static Hashtable GetInfo(int index)
	{
		if (csvBase.arrayTables == null) {
			Init (SaveManager.dailyWindowState);
		}
		
		if (csvBase.arrayTables == null) {
			Debug.Log("GetInfo:arrayTable is empty.");
			return null;
		}
		
		foreach(System.Collections.Hashtable table in csvBase.arrayTables)
		{
			string s = table["id"] as string;
			int val = int.Parse(s);
			if(val == index)
			{
				return table;
			}
		}
		//無かったので、nullを返す
		return null;
	}

	/// <summary>
	/// Returns every row whose "group" parses to group, or an empty list when the table is missing
	/// or the group is unused.
	/// </summary>
	public static ArrayList GetInfoFromGroup(int group)
	{
		if (csvBase.arrayTables == null) {
			Init (SaveManager.dailyWindowState);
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

	/// <summary>
	/// Copies the row references into a new list, so adding to or removing from the result does not
	/// change the cached table; the rows themselves are shared.
	/// </summary>
	public static ArrayList GetInfoAll()
	{
		if (csvBase.arrayTables == null) {
			Init (SaveManager.dailyWindowState);
		}
		
		if (csvBase.arrayTables == null) {
			Debug.Log("GetInfoFromAll:arrayTable is empty.");
			return new ArrayList();
		}
		
		ArrayList retList = new ArrayList();
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			retList.Add(table);
		}
		return retList;
	}
	
	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init(SaveManager.dailyWindowState);
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}
}
