/// <summary>
/// 左右に回転させる挙動タイプ
/// </summary>
public enum LOOP_ROTATE_TYPE
{
    RIGHT,      // 右に行く
    STAY_RIGHT, // 右で止まる
    LEFT,       // 左に行く
    STAY_LEFT,  // 左で止まる
}
