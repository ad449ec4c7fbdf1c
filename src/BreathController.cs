/*
 * Loops a body object's local scale between its starting size and a size raised on y by power_,
 * easing over INTERVAL_ seconds each way with a STAY_TIME_ pause at each end. Update adds frame
 * time to one shared elapsed counter and steps through UP, UP_STAY, DEFAULT and DEFAULT_STAY in
 * that order. Each phase resets the counter when it hands over, and Start must capture the base
 * scale before the first frame.
 */
using UnityEngine;

/// <summary>
/// CG画面、体の動き制御クラス
/// </summary>
public class BreathController : MonoBehaviour
{
    // 膨らみ具合
    [SerializeField]
    private float power_ = 0.01f;
    // 止まる時間
    [SerializeField]
    private float STAY_TIME_ = 1f;
    // 挙動時間
    [SerializeField]
    private float INTERVAL_ = 2f;
    // バストが動くとき、形を変更するため
    [SerializeField]
    private GameObject body_;

    // 初期の大きさ
    private Vector3 init_;
    // 膨らんだときの大きさ
    private Vector3 powerUp_;
    // 経過時間
    private float elpasedTime_;

    // 挙動
    private BREATH_TYPE type_;

    // Start is called before the first frame update
    void Start()
    {
        elpasedTime_ = 0f;
        type_ = BREATH_TYPE.UP;
        init_ = body_.transform.localScale;
        // Only y grows: with the default 0.01 and a base scale of (1,1,1) the peak is (1,1.01,1).
        powerUp_= new Vector3(init_.x, init_.y + power_, init_.z);
    }

    // Update is called once per frame
    void Update()
    {
        elpasedTime_ += Time.deltaTime;
        switch (type_)
        {
            case BREATH_TYPE.UP:
                ExeMove(BREATH_TYPE.UP_STAY, init_, powerUp_);
                break;
            case BREATH_TYPE.UP_STAY:
                ExeStay(BREATH_TYPE.DEFAULT);
                break;
            case BREATH_TYPE.DEFAULT:
                ExeMove(BREATH_TYPE.DEFAULT_STAY, powerUp_, init_);
                break;
            case BREATH_TYPE.DEFAULT_STAY:
                ExeStay(BREATH_TYPE.UP);
                break;
            default:
                break;
        }
    }
    // 時間で動く処理
    private void ExeMove(BREATH_TYPE next, Vector3 start, Vector3 target)
    {
        // 何％が経過しているか判断している
        float now = elpasedTime_ / INTERVAL_;
        // 100％以上にならないよ！
        if (now > 1.0f)
        {
            now = 1.0f;
        }
        // At 1 second into the default 2-second interval, now is 0.5 and the scale sits midway
        // between start and target.
        body_.transform.localScale = Vector3.Lerp(start, target, now);
        if (elpasedTime_ >= INTERVAL_)
        {
            // Resetting to zero drops any overshoot from the last frame, so each phase starts
            // fresh.
            elpasedTime_ = 0f;
            type_ = next;
        }
    }
    // 止まったままの処理
    private void ExeStay(BREATH_TYPE next)
    {
        if (elpasedTime_ >= STAY_TIME_)
        {
            elpasedTime_ = 0f;
            type_ = next;
        }
    }
}
