/// <summary>
/// マウスの状態
/// </summary>
public enum MOUSE_STATE
{
    STATE_STAY, // 何もしていない
    STATE_DRAG, // 左ボタンでドラッグ中
}
