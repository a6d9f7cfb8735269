/*
 * Gives static lookups over the rows of the Csv/ProductionInfo table, held in one shared CsvBase
 * where each row is a Hashtable of column name to string. Each lookup, and Count, loads the table
 * the first time it finds arrayTables null; Init can also be called directly. The rows are then
 * scanned in order, parsing the matched column as an integer.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 作品情報
/// </summary>
public static class ProductionInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static ProductionInfo() {
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// ロード データベースを開く
	/// </summary>
	public static void Init()
	{
		csvBase.Load( "Csv/ProductionInfo" );
	}
	
	/// <summary>
	/// CSVファイルの指定したインデックスのデータを取得する
	/// </summary>
	/// <param name="index">インデックス</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static Hashtable GetInfo(int index)
	{
		// No second null check follows Init, so this relies on the load filling arrayTables.
		if( csvBase.arrayTables == null ) {
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["id"] as string;
			// The first row whose id parses to index wins. A missing or non-numeric id cell stops
			// the scan with an exception from int.Parse.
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
