using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// シーン：CG画面、右クリックで画面メニューを表示させる処理
/// </summary>
public class PlayScene : MonoBehaviour
{
    [SerializeField]
    private GameObject ui_;// メニュー
    [SerializeField]
    private PlayScene_CloseButton closeButton_;// メニュー閉じるボタン

    /// <summary>
    /// While the menu is open, right clicks are ignored until the close button is pressed.
    /// </summary>
    private bool isDisp_;// UIを表示しているか

    // Start is called before the first frame update
    void Start()
    {
        isDisp_ = false;
    }

    // Update is called once per frame
    void Update()
    {
        // 表示していたら閉じる
        if (isDisp_)
        {
            if (closeButton_.GetFlag())
            {
                ui_.SetActive(false);
                // フラグの初期化
                closeButton_.SetDownFlag();
                isDisp_ = false;
            }
        }
        // 右クリックされたら
        else if (Input.GetMouseButtonDown(1))
        {
            ui_.SetActive(true);
            isDisp_ = true;
        }
    }
}
