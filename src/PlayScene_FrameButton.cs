using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シーン：前景画像を拡大縮小枠を表示させるトグル
/// </summary>
public class PlayScene_FrameButton : MonoBehaviour
{
    [SerializeField]
    private Toggle toggle_;
    [SerializeField]
    private GameObject frame_;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 値が変更されたら
    public void OnChange()
    {
        // Shows the frame exactly when the toggle is on.
        frame_.SetActive(toggle_.isOn);
    }
}
