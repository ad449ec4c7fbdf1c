/*
 * Shows the puzzle-selection buttons with progressive unlocking. The first puzzle is open from the
 * start and each cleared puzzle is open; once puzzle 0 is cleared, the one after the highest
 * cleared index opens too. Start takes save info from PuzzleInfo, else from LoadData, else writes
 * an all-false record and opens only the first button. StartPuzzle stores the choice in PuzzleInfo
 * and loads the puzzle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン：パズル選択画面
/// </summary>
public class SelectPuzzleScene : MonoBehaviour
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
                PuzzleSaveInfo saveinfo = new PuzzleSaveInfo(true, new bool[unlockButtons_.Length]);
                PuzzleInfo.saveInfo_ = saveinfo;
                SaveData saveData = new GameObject("SaveData").AddComponent<SaveData>();
                saveData.DoSaveForPuzzle(PuzzleInfo.saveInfo_);
                Debug.Log(new bool[unlockButtons_.Length]);
                // With a fresh record only index 0 is open, matching what UnlockButton produces
                // for all-false flags.
                unlockButtons_[0].SetActive(true);
                lockedButtons_[0].SetActive(false);
                for(int i=1; i< unlockButtons_.Length; i++)
                {
                    unlockButtons_[i].SetActive(false);
                    lockedButtons_[i].SetActive(true);
                }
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
        int unlockNum = 0;
        unlockButtons_[0].SetActive(true);
        lockedButtons_[0].SetActive(false);
        // Starts at 1 because index 0 was opened above regardless of its flag.
        for (int i = 1; i < PuzzleInfo.saveInfo_.clearFlag_.Length; i++)
        {
            if (PuzzleInfo.saveInfo_.clearFlag_[i])
            {
                unlockButtons_[i].SetActive(true);
                lockedButtons_[i].SetActive(false);
                // Flags are scanned in order, so this ends as the highest cleared index.
                unlockNum = i;
            }
            else
            {
                unlockButtons_[i].SetActive(false);
                lockedButtons_[i].SetActive(true);
            }

        }
        // 次のボタンが見れるように開放しておく
        if(PuzzleInfo.saveInfo_.clearFlag_[0] && unlockNum < (unlockButtons_.Length - 1))
        {
            // Reached only when puzzle 0 is cleared and unlockNum is below the last button index.
            // For example, with 5 buttons and flags true,true,false,false,false, unlockNum is 1
            // and button 2 opens.
            unlockButtons_[unlockNum + 1].SetActive(true);
            lockedButtons_[unlockNum + 1].SetActive(false);
        }
    }

    // パズルスタート
    public void StartPuzzle(int num, PUZZLE_DIFFICULTY diffculty)
    {
        PuzzleInfo.puzzleNum_ = num;
        PuzzleInfo.difficulty_ = diffculty;
        // True makes the CG scene show the button back to puzzle selection.
        PuzzleInfo.fromPuzzleScene_ = true;

        SceneManager.LoadScene("PuzzleScene");
    }
}
