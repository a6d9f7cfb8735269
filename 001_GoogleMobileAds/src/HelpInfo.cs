/*
 * Loads "Csv/HelpInfo" into a static CsvBase on first use. Entries are looked up by numeric id
 * with a linear scan.
 */
using UnityEngine;
using System.Collections;


public static class HelpInfo
{
	private static CsvBase	csvBase;

	static HelpInfo()
	{
		csvBase = new CsvBase();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
		csvBase.Load("Csv/HelpInfo");
    }
	
	/// <summary>
	/// Returns the first row whose "id" equals index, or null if none does.
	/// </summary>
	public static Hashtable GetHelpInfo(int index)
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
