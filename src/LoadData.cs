/*
 * Reads the comma-separated flags that SaveData writes from the persistent data folder; only an
 * entry equal to 1 counts as cleared, so 1,0,x gives true, false, false.
 */
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// セーブデータを読むクラス
/// </summary>
public class LoadData : MonoBehaviour
{
    // パズルのクリアフラグを読む。ファイルが無ければ isDataExists_ が false
    public PuzzleSaveInfo DoLoadForPuzzle()
    {
        string path = Path.Combine(Application.persistentDataPath, SaveData.FILE_NAME_);
        if (!File.Exists(path))
        {
            return new PuzzleSaveInfo(false, null);
        }
        bool[] flags = File.ReadAllText(path).Trim().Split(',').Select(flag => flag == "1").ToArray();
        return new PuzzleSaveInfo(true, flags);
    }
}
