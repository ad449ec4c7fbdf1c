/// <summary>
/// 呼吸の挙動タイプ
/// </summary>
public enum BREATH_TYPE
{
    UP,           // 膨らむ
    UP_STAY,      // 膨らんだまま
    DEFAULT,      // 戻る
    DEFAULT_STAY, // 戻ったまま
}
