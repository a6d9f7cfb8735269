/*
 * Loads the Csv/SetupInfo table into a shared CsvBase on first access, then looks up rows by their
 * id column or reports how many rows there are.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 設定情報（確率変動に必要）
/// </summary>
public static class SetupInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SetupInfo() {
		csvBase = new CsvBase();
	}
	
	/// ロード　CSVを開く
	private static void Init()
	{
		csvBase.Load( "Csv/SetupInfo" );
	}
	
	/// CSVファイルの指定したインデックスのデータを取得する
	/// text Index
	/// return CSVの1行分のデータ
	public static Hashtable GetInfo(int index)
	{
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
	
	/// CSVの件数を返す
	public static int Count
	{
		get 
		{
			if( csvBase.arrayTables == null ) {
				Init();
			}
			// Yields 0 rather than throwing when the load left arrayTables null.
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
