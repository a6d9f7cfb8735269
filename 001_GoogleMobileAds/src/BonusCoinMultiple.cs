/*
 * Holds a table that only Init(param) fills, from data the caller passes to ExternalLoad instead
 * of from a fixed resource path. Rows are found by id, name, day of week or group. None of the
 * getters loads on demand, so Init must run before any of them; until then Count reports 0.
 */
using UnityEngine;
using System.Collections;

public static class BonusCoinMultiple
{
	private static CsvBase csvBase;
	static BonusCoinMultiple()
	{
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// If rows are present, clears and drops them before ExternalLoad, so each call replaces the
	/// table instead of appending to it. The reset is skipped when the table is null or empty.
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
	/// Compares with string.Equals, so the match is exact and case-sensitive; returns the first
	/// matching row or null.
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
	/// Returns the first row whose "dayofweek" cell parses to dayOfWeek, or null when no row
	/// matches.
	/// </summary>
	public static Hashtable GetParamDayOfWeek(int dayOfWeek)
	{
		foreach(System.Collections.Hashtable table in csvBase.arrayTables)
		{
			string s = table["dayofweek"] as string;
			int val = int.Parse(s);
			if(val == dayOfWeek)
			{
				return table;
			}
		}
		//無かったので、nullを返す
		return null;
	}

	/// <summary>
	/// This is the only getter here that checks for a missing table: it logs and returns an empty
	/// list when Init has not filled it.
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

	public static int			Count { get { return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count; }}
}
