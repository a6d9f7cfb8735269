/*
 * Loads the "Csv/GameBalance" table for a given version and answers stage, level and coin queries
 * against it. valVersion records which version is loaded. Every getter reloads whenever its
 * version argument differs from Version, so mixing versions in turn reloads the file on each
 * switch.
 */
using UnityEngine;
using System.Collections;
using System;


public static class GameBalance
{
	private static CsvBase	csvBase;
	/// <summary>
	/// The version passed to the last Init; it starts at 0 and is what the getters compare against.
	/// </summary>
	private static int		valVersion;

	static GameBalance()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init(int version)
    {
		// Versions 0 and 1 both load the unsuffixed file, and higher versions append the number;
		// for example, version 3 loads "Csv/GameBalance3". Because Version keeps the exact
		// argument, asking for 1 after 0 reloads the same file.
		valVersion = version;
		string verStr = valVersion <= 1 ? string.Empty : valVersion.ToString();
		csvBase.Load("Csv/GameBalance" + verStr);
    }
	
	/// <summary>
	/// Counts every occurrence, overlapping ones included, because each new search starts one
	/// character after the last match. For example, "aaa" with "aa" gives 2.
	/// </summary>
	private static int CountString(string strInput, string strFind)
	{
		int	Count = 0;
		for( int Index = strInput.IndexOf( strFind ); Index > -1; Index = strInput.IndexOf( strFind, Index + 1 ) )
		{
			Count++;
		}
		return Count;
	}

	/// <summary>
	/// Stage keys combine group and stage as stageGroup * 100 + stage; for example, stage 5 in
	/// group 2 matches a "stage" cell of 205. Returns the first match or null.
	/// </summary>
	public static Hashtable GetInfo(int stage, int stageGroup, int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["stage"] as string;
			int s2 = stage + (stageGroup * 100);
			int val = int.Parse(s);
			if (val == s2) {
				return table;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first row whose "level" cell equals label, or null if none does.
	/// </summary>
	public static Hashtable GetInfoFromLevel(int label, int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}
		
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["level"] as string;
			int val = int.Parse(s);
			if (val == label) {
				return table;
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps rows whose stage key lies in [stageGroup * 100, stageGroup * 100 + 100); for group 2
	/// that is 200 to 299, in table order.
	/// </summary>
	public static ArrayList GetInfoArray(int stageGroup, int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}

		ArrayList arr = new ArrayList();
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["stage"] as string;
			int val = int.Parse(s);
			int s1 = stageGroup * 100;
			if (val < s1 ||
			    val >= s1 + 100)
				continue;

			arr.Add(table);
		}
		return arr;
	}

	/// <summary>
	/// Calls GetInfoFromLevel with the default version 0, so a table loaded for another version is
	/// reloaded as version 0. An unknown level yields 0.
	/// </summary>
	public static long GetNeedCoin(int level)
	{
		long ret = 0;
		Hashtable table = GetInfoFromLevel(level);
		if (table != null) {
			string str = table["needCoin"] as string;
			ret = long.Parse(str);
		}
		return ret;
	}

	/// <summary>
	/// Walks the rows in order and returns the level of the last row reached whose needCoin is at
	/// most coin, stopping at the first row above it. The result is only meaningful if needCoin
	/// rises from row to row. For example, rows (level 1, 0), (2, 100), (3, 250) with coin 180 give
	/// 2, and a coin below the first threshold gives 0.
	/// </summary>
	public static int GetLevelForCoin(long coin, int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}

		int retLevel = 0;
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string ss = table["needCoin"] as string;
			string sl = table["level"] as string;
			if (long.Parse(ss) > coin) {
				return retLevel;
			}
			retLevel = int.Parse(sl);
		}
		return retLevel;
	}

	/// <summary>
	/// Counts the rows that GetInfoArray would return for the same group, without building the
	/// list.
	/// </summary>
	public static int GetStageCount(int stageGroup, int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}

		int count = 0;
		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["stage"] as string;
			int val = int.Parse(s);
			int s1 = stageGroup * 100;
			if (val < s1 ||
			    val >= s1 + 100)
				continue;
			count++;
		}
		return count;
	}

	/// <summary>
	/// Returns the cached list itself, so changes made by the caller affect every later query until
	/// the next reload.
	/// </summary>
	public static ArrayList GetOriginalTable(int version = 0)
	{
		if (csvBase.arrayTables == null || Version != version) {
			Init (version);
		}

		return csvBase.arrayTables;
	}

	public static int			Version { get { return valVersion; }}
}
