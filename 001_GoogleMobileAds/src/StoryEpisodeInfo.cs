/*
 * Loads the Csv/StoryEpisodeInfo table into a shared CsvBase on first use and reads rows by id or
 * by group. It also gives the row count and a cached count of groups, both group queries using
 * each row's group column.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ``ストーリーのページのEpisodeの済み`` のデータベース情報
/// </summary>
public static class StoryEpisodeInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	private static int groupMax;
	
	static StoryEpisodeInfo() {
		csvBase = new CsvBase();
	}
	/// 初期化
	private static void Init()
	{
		csvBase.Load("Csv/StoryEpisodeInfo");
	}
	
	/// CSVファイルの指定したインデックスのデータを取得する
	/// text Index
	/// return CSVの1行分のデータ
	public static Hashtable GetInfo(int index)
	{
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int id = int.Parse(hashTable["id"] as string);
			if (id == index)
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
	
	/// <summary>
	/// CSVの件数をグループから取得して返す
	/// </summary>
	public static int CountFromGroup
	{
		get 
		{
			if (csvBase.arrayTables == null)
			{
				Init();
			}
			// groupMax is worked out once, as the number of times group changes between
			// consecutive rows from a start of 0. For example, group values 1,1,2,2,3 give 3. A
			// table whose groups are all 0 leaves it at 0, so the scan runs again next time.
			if (groupMax == 0) {
				int group = 0;
				foreach (Hashtable hashTable in csvBase.arrayTables)
				{
					int groupId = int.Parse(hashTable["group"] as string);
					if (groupId != group) {
						groupMax ++;
						group = groupId;
					}
				}
			}
			return groupMax;
			}
	}
	
	/// CSVファイルの指定したグループのデータを取得する
	/// text groupId
	/// return CSVの1行分のデータ
	public static ArrayList GetInfoFromGroup(int groupId)
	{
		ArrayList arrayTables = new ArrayList();
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int group = int.Parse(hashTable["group"] as string);
			if (group == groupId)
			{
				arrayTables.Add (hashTable);
			}
		}
		
		return arrayTables;
	}
}
