/*
 * Lazily loads the Csv/StoryCastInfo table into a shared CsvBase and answers queries over its id,
 * pageGroup, itemGroup, subIndex and episodeGroup columns. Each query is a full scan of the
 * Hashtable rows in file order. Multi-row queries return new lists of the stored rows, and
 * single-row ones return the first match or null. The page-group count is computed from the row
 * order and kept in groupMax.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ``キャストされたアイテム`` のデータベース情報
/// </summary>
public static class StoryCastInfo
{
	// CSVデータ
	private static CsvBase csvBase;
	/// <summary>
	/// Cached number of page groups. A value of 0 means it has not been computed yet, and nothing
	/// resets it.
	/// </summary>
	private static int groupMax;
	
	static StoryCastInfo() {
		csvBase = new CsvBase();
	}
	/// 初期化
	private static void Init()
	{
		csvBase.Load("Csv/StoryCastInfo");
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
	/// CSVの件数をページグループから取得して返す
	/// </summary>
	public static int CountFromPageGroup
	{
		get 
		{
			if (csvBase.arrayTables == null)
			{
				Init();
			}
			// Counts each change of pageGroup between consecutive rows, starting from 0, so it
			// assumes rows of a group sit together. For example, 1,1,2,3 gives 3, but 1,2,1 also
			// gives 3, and a leading run of 0 is not counted. A result of 0 is recomputed on every
			// call.
			if (groupMax == 0) {
				int group = 0;
				foreach (Hashtable hashTable in csvBase.arrayTables)
				{
				int pageGroup = int.Parse(hashTable["pageGroup"] as string);
					if (pageGroup != group) {
						groupMax ++;
						group = pageGroup;
					}
				}
			}
			return groupMax;
			}
	}
	
	/// CSVファイルの指定したページグループのデータを取得する
	/// text pageGroup
	/// return CSVの1行分のデータ
	public static ArrayList GetInfoFromPageGroup(int pageGroup)
	{
		ArrayList arrayTables = new ArrayList();
	if (csvBase.arrayTables == null)
	{
			Init();
	}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int group = int.Parse(hashTable["pageGroup"] as string);
			if (group == pageGroup)
			{
				arrayTables.Add (hashTable);
			}
		}
		
		return arrayTables;
	}
	
	/// アイテムページCSVファイルの指定したアイテムグループのデータの総数を取得する
	/// text itemGroup
	/// return CSVの1行分のデータ数
	public static int GetCountFromItemGroup(int itemGroup)
	{
		// This counts across every page group, since only itemGroup is compared.
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		int count = 0;
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int group = int.Parse(hashTable["itemGroup"] as string);
			if (group == itemGroup)
			{
				count ++;
			}
		}
		
		return count;
	}
	
	/// アイテムページCSVファイルの指定したアイテムグループのデータを取得する
	/// text pageGroup
	/// text itemGroup
	/// return CSVの1行分のデータ
	public static ArrayList GetInfoFromItemGroup(int pageGroup, int itemGroup)
	{
		ArrayList arrayTables = new ArrayList();
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int group = int.Parse(hashTable["pageGroup"] as string);
			int itemgroup = int.Parse(hashTable["itemGroup"] as string);
			if (group == pageGroup && itemgroup == itemGroup)
			{
				arrayTables.Add (hashTable);
			}
		}
		
		return arrayTables;
	}
	
	/// <summary>
	/// Ignores pageGroup, so the first row with this itemGroup and subIndex anywhere in the table
	/// is returned.
	/// </summary>
	public static Hashtable GetInfoFromItemGroupAndSubIndex(int itemGroup, int subIndex)
	{
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			int group = int.Parse(hashTable["itemGroup"] as string);
			int sub = int.Parse(hashTable["subIndex"] as string);
			if (group == itemGroup && sub == subIndex)
			{
				return hashTable;
			}
		}
		
		return null;
	}
	
	public static Hashtable GetInfoFromEpisodeGroup(int episodeGroup)
	{
		if (csvBase.arrayTables == null)
		{
			Init();
		}
		
		foreach (Hashtable hashTable in csvBase.arrayTables)
		{
			// Only episodeGroup is read here, and with several rows per episodeGroup the earliest
			// in the table is returned.
			int group = int.Parse(hashTable["episodeGroup"] as string);
			if (group == episodeGroup)
			{
				return hashTable;
			}
		}
		
		return null;
	}
}
