/*
 * Keeps a parameter table that is filled only through Init(param) and ExternalLoad, and replaced
 * on each Init. Rows are looked up by id, by name, or by group. The single-row getters do not load
 * anything, so Init must come first.
 */
using UnityEngine;
using System.Collections;

public static class BonusParam
{
	private static CsvBase csvBase;
	static BonusParam()
	{
		csvBase = new CsvBase();
	}

	/// <summary>
	/// Clears any loaded rows and nulls the list before loading, so old and new data never mix; the
	/// clearing is skipped when nothing is loaded.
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

	public static Hashtable GetParam(int index)
	{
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
	/// An exact, case-sensitive name comparison; the earliest matching row wins.
	/// </summary>
	public static Hashtable GetParamFromName(string name)
	{
		foreach(System.Collections.Hashtable table in csvBase.arrayTables)
		{
			string s = table["name"] as string;
			if(s.Equals(name))
			{
				return table;
			}
		}
		//無かったので、nullを返す
		return null;
	}

	/// <summary>
	/// Guards against a table that was never loaded by logging and returning an empty list.
	/// </summary>
	public static ArrayList GetParamFromGroup(int group)
	{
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
	/// Does not load on demand, so it reads 0 until Init has filled the table.
	/// </summary>
	public static int			Count { get { return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; }}
}
