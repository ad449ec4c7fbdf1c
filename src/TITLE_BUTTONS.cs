/// <summary>
/// タイトル画面のボタンの種類
/// </summary>
public enum TITLE_BUTTONS
{
    PUZZLE,        // パズル遷移
    CG,            // CG遷移
    OPEN_SETTING,  // 設定を開く
    CLOSE_SETTING, // 設定を閉じる
    QUIT,          // ゲーム終了
}
