using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シーン：CG画面　「閉じる」ボタン（メニューを閉じる）
/// </summary>
public class PlayScene_CloseButton : MonoBehaviour
{
    // ボタンが押されたか
    private bool isClick_;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // ボタンクリック時の処理
    public void OnClick()
    {
        // Stays set until PlayScene reads it and clears it, so a click is never lost between
        // frames.
        isClick_ = true;
    }

    // ボタンが押されたかをゲッター
    public bool GetFlag()
    {
        return isClick_;
    }
    // ボタンが押されたかをセッター
    public void SetDownFlag()
    {
        // Must be called after the menu closes, or the next menu would close at once.
        isClick_ = false;
    }

}
