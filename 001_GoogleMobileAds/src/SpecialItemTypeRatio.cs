/*
 * Loads the Csv/SpecialItemTypeRatio table once into a shared CsvBase. It then finds the row whose
 * Possession column equals a given count, or reports how many rows there are.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アイテムページから抽籤する際のアイテムの出現割合
/// </summary>
public static class SpecialItemTypeRatio
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SpecialItemTypeRatio() {
		csvBase = new CsvBase();
	}
	
	/// <summary>
	/// ロード　データベースを開く
	/// </summary>
	private static void Init()
	{
		csvBase.Load( "Csv/SpecialItemTypeRatio" );
	}
	
	/// <summary>
	/// CSVファイルの指定した所持数のデータを取得する
	/// </summary>
	/// <param name="num">所持数</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static Hashtable GetInfo(int num)
	{
		if( csvBase.arrayTables == null ) {
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			// Matching is on the Possession cell, not on id. For example, num 3 returns the first
			// row whose Possession reads 3, or null if no row does.
			string indexValue = hashTable["Possession"] as string;
			if (int.Parse(indexValue) == num)
			{
				return hashTable;
			}
		}

		return null;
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
