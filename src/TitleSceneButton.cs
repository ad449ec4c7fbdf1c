using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン：タイトル画面のボタン
/// </summary>
public class TitleSceneButton : MonoBehaviour
{
    [SerializeField]
    private TITLE_BUTTONS type_;
    [SerializeField]
    private TitleScene titleScene_;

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
        // The behaviour of each button is chosen in the inspector through its type, so one script
        // serves every title button.
        switch (type_)
        {
            // パズル遷移
            case TITLE_BUTTONS.PUZZLE:
                SceneManager.LoadScene("SelectPuzzleScene");
                break;
            // CG遷移
            case TITLE_BUTTONS.CG:
                SceneManager.LoadScene("SelectCGScene");
                break;
            // 設定を開く
            case TITLE_BUTTONS.OPEN_SETTING:
                // Only the settings buttons use titleScene_, so it may be left empty on the
                // others.
                titleScene_.OpenSetting();
                break;
            // 設定を閉じる
            case TITLE_BUTTONS.CLOSE_SETTING:
                titleScene_.CloseSetting();
                break;
            // ゲーム終了
            case TITLE_BUTTONS.QUIT:
                // Has no effect inside the editor; it only ends a built player.
                Application.Quit();
                break;
            default:
                break;
        }
           
    }
}
