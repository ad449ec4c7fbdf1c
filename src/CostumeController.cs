using UnityEngine;

/// <summary>
/// CG画面、着せ替え処理クラス
/// </summary>
public class CostumeController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objs_;
    private int currentNum_;

    // Start is called before the first frame update
    void Start()
    {
        // 初期状態に戻す
        currentNum_ = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 着せ替え
    public void SetCostume(int num)
    {
        // A repeat of the current costume is ignored so it is not hidden and shown again.
        if (currentNum_ == num) return;
        // -1 marks that no costume object is active, so there is nothing to hide.
        if(currentNum_!=-1)objs_[currentNum_].SetActive(false);
        currentNum_ = num;
        objs_[currentNum_].SetActive(true);
    }
}
