using UnityEngine;
using System.Collections;

/// <summary>
/// A table read from comma-separated text: a header row of column names, then one row a line.
/// Each row is a Hashtable from column name to the trimmed cell string, in file order.
/// </summary>
public class CsvBase
{
	// 行データ（null = 未読み込み）
	public ArrayList arrayTables;

	//----------------
	// Resourcesのテキストを読み込む
	//----------------
	public void Load(string resPath)
	{
		TextAsset textAsset = Resources.Load(resPath) as TextAsset;
		ExternalLoad(textAsset == null ? null : textAsset.text);
	}

	//----------------
	// 渡されたテキストを読み込む（空の時はnullのまま）
	//----------------
	public void ExternalLoad(string text)
	{
		arrayTables = null;
		if (string.IsNullOrEmpty(text)) {
			return;
		}

		string[] keys = null;
		foreach (string line in text.Split('\n')) {
			if (line.Trim().Length == 0) {
				continue;
			}
			string[] cells = line.Split(',');
			if (keys == null) {
				keys = System.Array.ConvertAll(cells, key => key.Trim());
				arrayTables = new ArrayList();
				continue;
			}
			Hashtable table = new Hashtable();
			for (int i = 0; i < keys.Length; i++) {
				table[keys[i]] = i < cells.Length ? cells[i].Trim() : string.Empty;
			}
			arrayTables.Add(table);
		}
	}
}
