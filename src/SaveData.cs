/*
 * Writes the clear flags as one line of 1s and 0s into the file LoadData reads, creating the
 * folder first and replacing any earlier content.
 */
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// セーブデータを書くクラス
/// </summary>
public class SaveData : MonoBehaviour
{
    // 保存先のファイル名（LoadData と同じ）
    public const string FILE_NAME_ = "PuzzleSave.txt";

    // パズルのクリアフラグを一行に保存する（例：1,0,0,0,0）
    public void DoSaveForPuzzle(PuzzleSaveInfo info)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        string line = string.Join(",", info.clearFlag_.Select(flag => flag ? "1" : "0"));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, FILE_NAME_), line);
    }
}
