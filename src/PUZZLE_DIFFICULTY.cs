/// <summary>
/// パズルの難易度（縦x横のマス）
/// </summary>
public enum PUZZLE_DIFFICULTY
{
    PUZZLE_2x3,
    PUZZLE_3x3,
    PUZZLE_2x4,
    PUZZLE_3x4,
    PUZZLE_4x3,
}
