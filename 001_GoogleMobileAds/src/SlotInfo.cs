/*
 * Serves rows of a slot table loaded through CsvBase.ExternalLoad, either by an explicit Init call
 * or, on first use, with SaveManager.slotProbability as the argument. Lookups go by id, by group,
 * or by group and weekday together, each a linear scan of the shared Hashtable rows. Calling Init
 * again clears a non-empty table before the next ExternalLoad.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スロットの設定
/// </summary>
public static class SlotInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SlotInfo() {
		csvBase = new CsvBase();
	}
	
	/// 初期化
	public static void Init(string param)
	{
		// Clear empties the list in place. Lists already returned by the group lookups are
		// separate ArrayLists, so they keep their references to the old rows.
		if( csvBase != null && csvBase.arrayTables != null ) {
			if( csvBase.arrayTables.Count > 0 ) {
				csvBase.arrayTables.Clear();
				csvBase.arrayTables=null;
			}
		}
		csvBase.ExternalLoad( param );
	}
	
	/// CSVファイルの指定したインデックスのデータを取得する
	/// text Index
	/// return CSVの1行分のデータ
	public static Hashtable GetInfo(int index)
	{
		if( csvBase.arrayTables == null ) {
			Init( SaveManager.slotProbability );
		}
		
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
	
	/// CSVファイルの指定したグループと曜日のデータを取得する
	/// text dayOfWeek, group
	public static ArrayList GetInfoFromDayOfWeecGroup(int dayOfWeek, int group)
	{
		if( csvBase.arrayTables == null ) {
			Init( SaveManager.slotProbability );
		}
		
		if( csvBase.arrayTables == null ) {
			Debug.Log( "GetInfoFromDayOfWeecGroup:arrayTable is empty." );
			return new ArrayList();
		}
		
		ArrayList list = new ArrayList();

		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValueDayOfWeek = hashTable["dayofweek"] as string;
			string indexValueGroup = hashTable["group"] as string;
			// Both cells are parsed on every row before comparing, so a bad dayofweek or group
			// cell throws even on rows that would not match. For example, dayOfWeek 3 and group 1
			// keeps only rows holding both 3 and 1.
			int valueDayOfWeek = int.Parse(indexValueDayOfWeek);
			int valueGroup = int.Parse(indexValueGroup);
			if (valueGroup == group && valueDayOfWeek == dayOfWeek)
			{
				list.Add( hashTable );
			}
		}

		return list;
	}
		
	/// CSVファイルの指定したグループのデータを取得する
	/// text group
	public static ArrayList GetInfoFromGroup(int group)
	{
		if( csvBase.arrayTables == null ) {
			Init( SaveManager.slotProbability );
		}
		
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
	
	/// <summary>
	/// CSVの件数を返す
	/// </summary>
	public static int Count
	{
		get 
		{ 
			if( csvBase.arrayTables == null ) {
				Init( SaveManager.slotProbability );
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
