/*
 * Reads the Csv/SpecialItemDrop table, which is loaded into a shared CsvBase the first time a
 * lookup or Count needs it. Rows are Hashtables of string cells. Lookups by id, group or itemType
 * scan them in file order and parse the column with int.Parse, so a missing or non-numeric cell
 * throws.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 特殊アイテムの出現割合を決定するときに使用
/// </summary>
public static class SpecialItemDrop
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SpecialItemDrop()
	{
		csvBase = new CsvBase();
	}

	/// <summary>
	/// ロード　データベースを開く
	/// </summary>
	private static void Init()
	{
		csvBase.Load("Csv/SpecialItemDrop");
	}

	/// <summary>
	/// CSVファイルの指定したインデックスのデータを取得する
	/// </summary>
	/// <param name="index">インデックス</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static Hashtable GetInfo(int index)
	{
		if (csvBase.arrayTables == null)
		{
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
		if (csvBase.arrayTables == null)
		{
			Init();
		}

		// No null check follows Init, so the loop relies on the load having filled arrayTables.
		ArrayList list = new ArrayList();

		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["group"] as string;
			int value = int.Parse(indexValue);
			if (value == group)
			{
				// Rows go in by reference and in table order. For group 2 with rows in groups 1,
				// 2, 2, the list holds the second and third stored rows.
				list.Add(hashTable);
			}
		}

		return list;
	}

	/// <summary>
	/// CSVファイルの指定したアイテムタイプのデータを取得する
	/// </summary>
	/// <param name="index">アイテムカテゴリ</param>
	/// <returns>CSVの1行分のデータ</returns>
	public static Hashtable GetItemTypeInfo(int index)
	{
		if (csvBase.arrayTables == null)
		{
			Init();
		}

		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["itemType"] as string;
			if (int.Parse(indexValue) == index)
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
			if (csvBase.arrayTables == null)
			{
				Init();
			}
			return csvBase == null || csvBase.arrayTables == null ? 0 : csvBase.arrayTables.Count;
		}
	}
}
