/*
 * Lazily loads the Csv/RealizationRes table into a shared CsvBase and answers lookups by id and by
 * group, plus a row count. Each lookup is a linear scan over the Hashtable rows in file order.
 */
using System.Collections;
using UnityEngine;

public class RealizationRes
{
	private static CsvBase csvBase;
	
	static RealizationRes() {
		csvBase = new CsvBase();
	}
	
	/// ロード　CSVを開く
	private static void Init()
	{
		csvBase.Load( "Csv/RealizationRes" );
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

	/// CSVファイルの指定したグループのデータを取得する
	/// text group
	/// return CSVの1行分のデータ
	public static ArrayList GetInfoFromGroup(int group)
	{
		if( csvBase.arrayTables == null ) {
			Init();
		}
		
		// This check is repeated after Init so that a failed load gives an empty list and a log
		// line instead of an exception.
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
				// The stored Hashtable is added, not a copy, so edits to a returned row change the
				// cached table.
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
			if( csvBase.arrayTables == null ) {
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
