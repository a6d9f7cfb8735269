/*
 * Keeps a table that CsvBase.ExternalLoad loads from the argument given to Init, and finds rows by
 * id, name, weekday number or group. Nothing loads on demand: the single-row lookups scan
 * arrayTables directly and need Init first. GetParamFromGroup and Count treat a missing table as
 * empty.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// StandSwingPramのデータベース
/// </summary>
public static class StandSwingParam
{
	// CSVデータ
	private static CsvBase csvBase;
	
	/// スタティック
	static StandSwingParam() {
		csvBase = new CsvBase();
	}
	
	/// 初期化
	public static void Init(string param)
	{
		// The clear-and-null step runs only for a table with rows, so an allocated but empty table
		// reaches ExternalLoad unchanged.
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
	
	/// CSVファイルの指定した名前のデータを取得する
	/// text 名前
	/// return CSVの1行分のデータ
	public static Hashtable GetParamFromName(string name)
	{
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["name"] as string;

			if (indexValue.Equals(name))
			{
				return hashTable;
			}
		}

		return null;
	}
	
	/// CSVファイルの指定した曜日番号のデータを取得する
	/// text dayOfWeek
	/// return CSVの1行分のデータ
	public static Hashtable GetParamDayOfWeek(int dayOfWeek)
	{
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["dayofweek"] as string;
			// The first row for a weekday wins, so a table with several rows per dayofweek exposes
			// only the earliest one here. GetParamFromGroup is the call that returns many rows.
			if (int.Parse(indexValue) == dayOfWeek)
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
