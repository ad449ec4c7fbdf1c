/*
 * Shows the CG-selection buttons: the unlocked variant for each cleared puzzle and the locked
 * variant otherwise. Start reuses save info already in PuzzleInfo, else loads it through LoadData,
 * else creates and saves an all-false record. StartPuzzle stores the choice in PuzzleInfo and
 * opens the CG scene with fromPuzzleScene_ cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン：CG選択画面
/// </summary>
public class SelectCGScene : MonoBehaviour
{
    // ボタンのGameObject配列
    [SerializeField]
    private GameObject[] unlockButtons_;
    [SerializeField]
    private GameObject[] lockedButtons_;

    // Start is called before the first frame update
    void Start()
    {
        // パズル情報が存在するか
        if (PuzzleInfo.saveInfo_.isDataExists_)
        {
            UnlockButton();
        }
        else
        {
            LoadData ld = new GameObject("LoadData").AddComponent<LoadData>();
            PuzzleSaveInfo ps = ld.DoLoadForPuzzle();
            if (ps.isDataExists_)
            {
                PuzzleInfo.saveInfo_ = ps;
                UnlockButton();
            }
            else
            {
                // The new record is sized to the button count, so with no clears every button
                // shows locked.
                PuzzleSaveInfo saveinfo = new PuzzleSaveInfo(true, new bool[unlockButtons_.Length]);
                PuzzleInfo.saveInfo_ = saveinfo;
                SaveData saveData = new GameObject("SaveData").AddComponent<SaveData>();
                saveData.DoSaveForPuzzle(PuzzleInfo.saveInfo_);
                UnlockButton();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 各ボタンのUI切り替え
    private void UnlockButton()
    {
        // Loops over the flag array, so both button arrays need at least as many entries as there
        // are flags.
        for(int i = 0; i < PuzzleInfo.saveInfo_.clearFlag_.Length; i++)
        {
            if (PuzzleInfo.saveInfo_.clearFlag_[i])
            {
                unlockButtons_[i].SetActive(true);
                lockedButtons_[i].SetActive(false);
            }
            else
            {
                unlockButtons_[i].SetActive(false);
                lockedButtons_[i].SetActive(true);
            }
        }
    }

    // パズルスタート
    public void StartPuzzle(int num, PUZZLE_DIFFICULTY diffculty)
    {
        PuzzleInfo.puzzleNum_ = num;
        PuzzleInfo.difficulty_ = diffculty;
        // False makes the CG scene show the button that returns to CG selection.
        PuzzleInfo.fromPuzzleScene_ = false;

        SceneManager.LoadScene("CGScene");
    }
}
