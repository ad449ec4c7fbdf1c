using UnityEngine;

/// <summary>
/// シーン：CG画面、戻るボタン
/// </summary>
public class CGButtonController : MonoBehaviour
{
    // パズル画面に戻るボタン
    [SerializeField]
    private GameObject backSelectPuzzleButton_;
    // CG画面に戻るボタン
    [SerializeField]
    private GameObject backSelectCGButton_;

    // Awake is called before the first frame update
    void Awake()
    {
        // -----パズル繋がり
        // パズル画面につながっていたら
        if (PuzzleInfo.fromPuzzleScene_)
        {
            // Only one back button is shown, chosen by where the player came from.
            backSelectPuzzleButton_.SetActive(true);
            backSelectCGButton_.SetActive(false);
        }
        // CG画面につながっていたら
        else
        {
            backSelectPuzzleButton_.SetActive(false);
            backSelectCGButton_.SetActive(true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
