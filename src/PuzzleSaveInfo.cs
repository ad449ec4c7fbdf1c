/// <summary>
/// パズルの保存情報クラス
/// </summary>
public class PuzzleSaveInfo
{
    // 保存データが存在するか
    public bool isDataExists_;
    // パズルごとのクリアフラグ
    public bool[] clearFlag_;

    /// <summary>
    /// The array is stored by reference, so later changes to it show through this object.
    /// </summary>
    public PuzzleSaveInfo(bool isDataExists, bool[] clearFlag)
    {
        isDataExists_ = isDataExists;
        clearFlag_ = clearFlag;
    }
}
