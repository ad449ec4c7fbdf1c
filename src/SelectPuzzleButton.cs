using UnityEngine;

/// <summary>
/// パズル選択ボタン
/// </summary>
public class SelectPuzzleButton : MonoBehaviour
{
    // シーン
    [SerializeField]
    private SelectPuzzleScene puzzleScene_;
    /// <summary>
    /// Either scene may be left empty; the one that is set decides where the click goes.
    /// </summary>
    [SerializeField]
    private SelectCGScene cgScene_;
    // パズルの番号
    [SerializeField]
    private int num_;
    // パズルの難易度
    [SerializeField]
    private PUZZLE_DIFFICULTY difficulty_;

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
        // パズル遷移
        if(puzzleScene_ != null)
        {
            // If both scenes were set, the later load below would run too and the last requested
            // scene would win.
            puzzleScene_.StartPuzzle(num_, difficulty_);
        }
        // CG遷移
        if (cgScene_ != null)
        {
            cgScene_.StartPuzzle(num_, difficulty_);
        }
           
    }
}
