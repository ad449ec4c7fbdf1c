using UnityEngine;

/// <summary>
/// シーン：パズル画面、パズルをやり直すボタン
/// </summary>
public class ResetPuzzleButton : MonoBehaviour
{
    // PuzzleController.cs
    [SerializeField]
    private PuzzleController controller_;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 押されたら
    public void OnClick()
    {
        controller_.ResetPuzzle();
    }
}
