using UnityEngine;

/// <summary>
/// シーン：CG画面、着せ替えボタン
/// </summary>
public class CostumeButton : MonoBehaviour
{
    // どの着せ替えか判断する数値
    [SerializeField]
    private int num_;
    [SerializeField]
    private CostumeController costumeController_;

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
        // Clicking the costume already worn does nothing.
        costumeController_.SetCostume(num_);
    }
}
