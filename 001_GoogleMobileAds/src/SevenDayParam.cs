/*
 * Holds a table that CsvBase.ExternalLoad loads from the argument given to Init, and finds rows by
 * id, weekday number, name or group. Init must run before GetParam, GetParamForDayOfWeek or
 * GetParamFromName, because those scan arrayTables with no load and no null check.
 * GetParamFromGroup and Count instead fall back to an empty list and 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// SevenDayPramのデータベース
/// </summary>
public static class SevenDayParam
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SevenDayParam() {
		csvBase = new CsvBase();
	}
	
	/// 初期化
	public static void Init(string param)
	{
		// A non-empty table is cleared and dropped before reloading, while an allocated but empty
		// one reaches ExternalLoad as it is.
		if (csvBase != null && csvBase.arrayTables != null) {
			if (csvBase.arrayTables.Count > 0) {
				csvBase.arrayTables.Clear();
				csvBase.arrayTables=null;
			}
		}
		csvBase.ExternalLoad(param);
	}
	
	/// CSVファイルの指定したインデックスのデータを取得する
	/// text Index
	/// return CSVの1行分のデータ
	public static Hashtable GetParam(int index)
	{
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["id"] as string;
			if (int.Parse(indexValue) == index)
			{
				return hashTable;
			}
		}

		return null;
	}
	
	/// CSVファイルの指定した曜日番号のデータを取得する
	/// text dayOfWeek
	/// return CSVの1行分のデータ
	public static Hashtable GetParamForDayOfWeek(int dayOfWeek)
	{
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["dayofweek"] as string;
			int value = int.Parse(indexValue);
			if (dayOfWeek == value)
			{
				return hashTable;
			}
		}

		return null;
	}
	
	/// CSVファイルの指定した名前のデータを取得する
	/// text 名前
	/// return CSVの1行分のデータ
	public static Hashtable GetParamFromName(string name)
	{
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["name"] as string;

			// string.Equals is an ordinal, case-sensitive match. A row with no name cell gives
			// null here, and the call on it throws.
			if (indexValue.Equals(name))
			{
				return hashTable;
			}
		}

		return null;
	}
	
	public static ArrayList GetParamFromGroup(int group)
	{
		if( csvBase.arrayTables == null ) {
			Debug.Log( "GetInfoFromGroup:arrayTable is empty." );
			return new ArrayList();
		}
		
		ArrayList list = new ArrayList();

		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["group"] as string;
			int value = int.Parse(indexValue);
			if (value == group)
			{
				list.Add( hashTable );
			}
		}

		return list;
	}
	
	/// CSVの件数を返す
	public static int Count
	{
		get 
		{ 
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
