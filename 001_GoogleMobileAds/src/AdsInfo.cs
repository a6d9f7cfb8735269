/*
 * Loads the "Csv/AdsInfo" table into one static CsvBase on the first lookup or Count read. Queries
 * then scan its rows, and each row is a Hashtable of string cells.
 */
using UnityEngine;
using System.Collections;


public static class AdsInfo
{
	private static CsvBase	csvBase;

	static AdsInfo()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/AdsInfo");
    }

	/// <summary>
	/// Scans the rows in order and returns the first one whose "id" cell parses to index, or null
	/// if no row matches; int.Parse throws if an id cell is not numeric.
	/// </summary>
	public static Hashtable GetAdsInfo(int index)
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

}
