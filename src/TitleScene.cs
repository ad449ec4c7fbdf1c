using UnityEngine;

/// <summary>
/// シーン：タイトル画面
/// </summary>
public class TitleScene : MonoBehaviour
{
    [SerializeField]
    private GameObject setting_;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    // 設定ボタンが押されたら
    public void OpenSetting()
    {
        // The settings panel is only toggled here; the title screen stays loaded underneath.
        setting_.SetActive(true);
    }

    // 閉じるボタンが押されたら
    public void CloseSetting()
    {
        setting_.SetActive(false);
    }
}
