/*
 * Static state kept across scene loads: the chosen puzzle and difficulty, the clear-flag save
 * info, and whether the CG scene was entered from the puzzle scene.
 */
using UnityEngine;

/// <summary>
/// パズルの情報クラス
/// </summary>
public static class PuzzleInfo
{
    public static int MAX_PUZZLE_COUNT_ = 5;
    // パズルの番号（ズレているため注意）
    public static int puzzleNum_ = 4;
    // パズルの難易度
    public static PUZZLE_DIFFICULTY difficulty_ = PUZZLE_DIFFICULTY.PUZZLE_2x3;
    // クリアフラグ
    public static PuzzleSaveInfo saveInfo_ = new PuzzleSaveInfo(false, null);
    // 遷移先がパズル画面からか
    public static bool fromPuzzleScene_ = true;
}
