/*
 * Lazily loads "Csv/NervousbreakdownRate" into a static CsvBase. Rows can be read by id, which
 * returns the first match, or by group, which returns all matches.
 */
using UnityEngine;
using System.Collections;


public static class NervousbreakdownRate
{
	private static CsvBase	csvBase;

	static NervousbreakdownRate()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/NervousbreakdownRate");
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
	/// Returns a new list of every row in the group, in table order, and an empty list when the
	/// group is unused.
	/// </summary>
	public static ArrayList GetInfoForGroup(int group)
	{
		if (csvBase.arrayTables == null) {
			Init();
		}

		ArrayList ret = new ArrayList();

		foreach(Hashtable table in csvBase.arrayTables)
		{
			string s = table["group"] as string;
			int val = int.Parse(s);
			if (val == group) {
				ret.Add(table);
			}
		}
		return ret;
	}

	public static int			Count { get { 
			if (csvBase.arrayTables == null) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; 
		}}
}
