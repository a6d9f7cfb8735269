/*
 * Loads the Csv/SpcialAbilityUpRate table into a shared CsvBase on first use and reads its rows by
 * id, by group or by itemType. Each lookup scans all rows in file order and parses the matched
 * column as an integer. Single-row lookups return the first match or null.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 作品によって特殊能力が出現する確率
/// </summary>
public static class SpecialAbilityUpRate
{
	// CSVデータ
	private static CsvBase csvBase;
	
	static SpecialAbilityUpRate()
	{
		csvBase = new CsvBase();
	}

	/// <summary>
	/// ロード　データベースを開く
	/// </summary>
	private static void Init()
	{
		csvBase.Load("Csv/SpcialAbilityUpRate");
	}

	/// <summary>
	/// CSVファイルの指定したインデックスのデータを取得する
	/// </summary>
	/// <param name="index">特殊能力出現確率パターン</param>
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
		// There is no null check after Init here, so an unloaded table makes the foreach throw
		// instead of returning an empty list.
		if (csvBase.arrayTables == null)
		{
			Init();
		}

		ArrayList list = new ArrayList();

		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			string indexValue = hashTable["group"] as string;
			int value = int.Parse(indexValue);
			if (value == group)
			{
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
			// The first row whose itemType equals index is returned, so several rows of the same
			// type yield only the earliest.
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
