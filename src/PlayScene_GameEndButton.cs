using UnityEngine;

/// <summary>
/// シーン：CG画面内メニュー「終了」ボタン
/// </summary>
public class PlayScene_GameEndButton : MonoBehaviour
{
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
        // Ends the game straight from the menu with no save step.
        Application.Quit();
    }
}
