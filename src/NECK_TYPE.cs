/// <summary>
/// 首・腕の動きのタイプ
/// </summary>
public enum NECK_TYPE
{
    STAY,       // 止まっている
    RIGHT,      // 右に動く
    RIGHT_STAY, // 右で止まる
    LEFT,       // 左に動く
    LEFT_STAY,  // 左で止まる
    FRONT,      // 正面に戻る
}
