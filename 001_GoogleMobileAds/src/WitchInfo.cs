/*
 * Exposes the Csv/WitchInfo table as rows looked up by id or group, plus a row count. The table is
 * loaded into one shared CsvBase either by an explicit Init call or on first use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ウィッチカードの出現割合の確率CSVアクセス
/// </summary>
public static class WitchInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static WitchInfo() {
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// ロード データベースを開く
	/// </summary>
	public static void Init()
	{
		csvBase.Load( "Csv/WitchInfo" );
	}
	
	/// <summary>
	/// CSVファイルの指定したインデックスのデータを取得する
	/// </summary>
	/// <param name="index">インデックス</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static Hashtable GetInfo(int index)
	{
		// Unlike GetInfoFromGroup, this does not re-check arrayTables after Init, so it needs the
		// load to succeed.
		if( csvBase.arrayTables == null ) {
			Init();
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
	
	/// <summary>
	/// CSVファイルの指定したグループのデータを取得する
	/// </summary>
	/// <param name="group">グループ</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static ArrayList GetInfoFromGroup(int group)
	{
		if( csvBase.arrayTables == null ) {
			Init();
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
			// Every row's group cell is parsed, so one empty or non-numeric cell throws before the
			// list is returned, even on a row that would not match.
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
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
