/*
 * Runs the puzzle scene. Awake shows only the finished-picture object for PuzzleInfo.puzzleNum_
 * and passes the grid size from PuzzleInfo.difficulty_ to puzzle_. Update then moves through three
 * stages: wait until the puzzle reports it has started and hide the loading image; poll Complete
 * until the puzzle is solved and record the clear; count stayTime_ seconds, then load the CG
 * scene. Recording writes the flag into the shared PuzzleInfo.saveInfo_, saves it through a new
 * SaveData object and unlocks the achievement named for the puzzle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン：パズル画面、パズル
/// </summary>
public class PuzzleController : MonoBehaviour
{
    // 来るパズルのオブジェクト達
    [SerializeField]
    private GameObject[] toPuzzleObjs_;
    // パズルクラス
    [SerializeField]
    private ST_PuzzleDisplay puzzle_;
    // パズル完成時消されるオブジェクト達
    [SerializeField]
    private GameObject[] toHideObjs_;
    // パズル完成時に出るイベント
    [SerializeField]
    private GameObject completeParticle_;
    // ロード画像
    [SerializeField]
    private GameObject loadingObj_;
    // パズルは完成したか
    private bool isComplete_;
    // パズルは開始したか
    private bool isStart_;
    // パズル完成後の何秒待つか
    [SerializeField]
    private float stayTime_; 
    // 経過時間
    private float elpasedTime_;

    /// <summary>
    /// The puzzle number is appended, so puzzle 2 unlocks "achievement_clear_2".
    /// </summary>
    const string apiName_ = "achievement_clear_";

    // Awake is called before the first frame update
    void Awake()
    {
        int i = 0;
        // 難易度関係なく該当パズルの完成画像を出す
        foreach (var obj in toPuzzleObjs_)
        {
            // Only the index equal to puzzleNum_ is enabled; if puzzleNum_ is outside the array,
            // every object ends up hidden.
            if (i == PuzzleInfo.puzzleNum_)
            {
                toPuzzleObjs_[i].SetActive(true);
            }
            else
            {
                toPuzzleObjs_[i].SetActive(false);
            }
            i++;
        }
        // 初期化
        elpasedTime_ = 0f;
        // 難易度設定
        int width = 2;
        // A difficulty not listed below keeps this 2x2 default.
        int height = 2;
        switch (PuzzleInfo.difficulty_)
        {
            case PUZZLE_DIFFICULTY.PUZZLE_2x3:
                width = 2;
                height = 3;
                break;
            case PUZZLE_DIFFICULTY.PUZZLE_3x3:
                width = 3;
                height = 3;
                break;
            case PUZZLE_DIFFICULTY.PUZZLE_2x4:
                width = 2;
                height = 4;
                break;
            case PUZZLE_DIFFICULTY.PUZZLE_3x4:
                width = 3;
                height = 4;
                break;
            case PUZZLE_DIFFICULTY.PUZZLE_4x3:
                width = 4;
                height = 3;
                break;
            default:
                break;
        }
        // width goes to Height and height to Width, so PUZZLE_2x3 sets Height 2 and Width 3 on
        // puzzle_.
        puzzle_.Height = width;
        puzzle_.Width = height;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // パズルが作成されているか
        if (!isStart_)
        {
            // Polled every frame until true; the loading image stays up until then.
            isStart_ = puzzle_.IsPuzzleStart();
            if (isStart_)
            {
                // ローディングを消す
                loadingObj_.SetActive(false);
            }
        }
        // パズルが完成していないか
        else if (!isComplete_)
        {
            isComplete_ = puzzle_.Complete;
            if (isComplete_)
            {
                // パズル完成の方に行く
                CompletePuzzle();
            }
        }
        else
        {
            // 経過時間を測る
            elpasedTime_ += Time.deltaTime;
            // The count begins the frame after CompletePuzzle, because elapsedTime_ only grows in
            // this branch.
            if (elpasedTime_ >= stayTime_)
            {
                // CG画面に遷移
                SceneManager.LoadScene("CGScene");
            }
        }
    }

    // パズルを解いたとき
    private void CompletePuzzle()
    {
        // アニメーション再生
        completeParticle_.SetActive(true);
        // 該当のオブジェクトを非表示にする
        foreach (var hideObj in toHideObjs_)
        {
            hideObj.SetActive(false);
        }
        // パズルの情報を保存する
        SaveData saveData = new GameObject("SaveData").AddComponent<SaveData>();
        // 情報がそもそも当該PCに存在しない
        if (!PuzzleInfo.saveInfo_.isDataExists_)
        {
            // 該当パズルのステータスをクリア済みに変更する
            bool[] par = new bool[PuzzleInfo.MAX_PUZZLE_COUNT_];
            // A fresh array sized MAX_PUZZLE_COUNT_ has only this puzzle's flag set; every other
            // entry is false.
            par[PuzzleInfo.puzzleNum_] = true;
            // セーブデータを設定する
            PuzzleInfo.saveInfo_ = new PuzzleSaveInfo(true, par);
            
        }
        // 既に保存データが存在する
        else
        {
            // Sets the flag in the shared array in place, so the select scenes see the clear
            // through PuzzleInfo without reloading.
            PuzzleInfo.saveInfo_.clearFlag_[PuzzleInfo.puzzleNum_] = true;
        }
        // 保存データを保険している
        saveData.DoSaveForPuzzle(PuzzleInfo.saveInfo_);
        // Steam解放
        Common_Achievement.UnlockAchievement(apiName_ + PuzzleInfo.puzzleNum_.ToString());
        
        Debug.Log("パズル完成");
    }

    // パズルをリセットする
    public void ResetPuzzle()
    {
        // パズル画面にもっかい来る
        SceneManager.LoadScene("PuzzleScene");
    }
}
