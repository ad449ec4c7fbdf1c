/*
 * Turns the neck object on a timed cycle. It rests at its starting local rotation for a random 15
 * to 25 seconds (defaults), turns to right_, pauses, sweeps to left_, pauses, then returns to the
 * start. ChangeStayTime and ChangeMoveTime re-roll time_ each time ExeStay or ExeMove hands over,
 * and both phases share one elapsed timer. With isStay_ false, the rest goes straight to LEFT,
 * whose sweep begins at right_, so the neck snaps there first.
 */
using UnityEngine;

/// <summary>
/// CG画面、首の動き制御クラス
/// </summary>
public class NeckController : MonoBehaviour
{
    // 最低待機時間
    [SerializeField]
    private float MIN_STAY_TIME_ = 15f;
    // 最大待機時間
    [SerializeField]
    private float MAX_STAY_TIME_ = 25f;
    // 首の動く最小時間
    [SerializeField]
    private float MIN_MOVE_TIME_ = 2f;
    // 首の動く最大時間
    [SerializeField]
    private float MAX_MOVE_TIME_ = 3f;
    // 止まるかどうか
    [SerializeField]
    private bool isStay_ = true;
    [SerializeField]
    private GameObject neck_;
    [SerializeField]
    private Vector3 right_;
    [SerializeField]
    private Vector3 left_;

    // 最初の首の角度
    private Vector3 init_;
    // 経過時間
    private float elpasedTime_;
    // 動かすための時間
    private float time_;
    // 首の動きのタイプ
    private NECK_TYPE type_;

    // Start is called before the first frame update
    void Start()
    {
        elpasedTime_ = 0f;
        type_ = NECK_TYPE.STAY;
        // Captured once here; the FRONT phase lerps back to this value, closing the loop.
        init_ = neck_.transform.localRotation.eulerAngles;
        // time_ must be set before the first Update, since the STAY phase compares against it; a
        // time_ of zero would move on at once.
        ChangeStayTime();
    }

    // Update is called once per frame
    void Update()
    {
        elpasedTime_ += Time.deltaTime;
        switch (type_)
        {
            case NECK_TYPE.STAY:
                if(isStay_) ExeStay(NECK_TYPE.RIGHT);
                else ExeStay(NECK_TYPE.LEFT);
                break;
            case NECK_TYPE.RIGHT:
                ExeMove(NECK_TYPE.RIGHT_STAY, init_, right_);
                break;
            case NECK_TYPE.RIGHT_STAY:
                ExeStay(NECK_TYPE.LEFT);
                break;
            case NECK_TYPE.LEFT:
                ExeMove(NECK_TYPE.LEFT_STAY, right_, left_);
                break;
            case NECK_TYPE.LEFT_STAY:
                ExeStay(NECK_TYPE.FRONT);
                break;
            case NECK_TYPE.FRONT:
                ExeMove(NECK_TYPE.STAY, left_, init_);
                break;
            default:
                break;
        }
    }

    // 止まっている時間を変更する
    private void ChangeStayTime()
    {
        // Float Random.Range includes both ends, so equal min and max give a fixed duration.
        time_ = Random.Range(MIN_STAY_TIME_, MAX_STAY_TIME_);
    }
    // 動いている時間を変更する
    private void ChangeMoveTime()
    {
        time_ = Random.Range(MIN_MOVE_TIME_, MAX_MOVE_TIME_);
    }
    // 止まっている状態
    private void ExeStay(NECK_TYPE next)
    {
        if (elpasedTime_ >= time_)
        {
            elpasedTime_ = 0f;
            type_ = next;
            ChangeMoveTime();
        }
    }
    // 時間で動く状態
    private void ExeMove(NECK_TYPE next, Vector3 start, Vector3 target)
    {
        // With time_ at 2.5, 1.25 seconds in gives now 0.5, halfway between start and target.
        float now = elpasedTime_ / time_;
        if (now > 1.0f)
        {
            now = 1.0f;
        }
        Vector3 eu = Vector3.Lerp(start, target, now);
        neck_.transform.localRotation = Quaternion.Euler(eu);
        if (elpasedTime_ >= time_)
        {
            elpasedTime_ = 0f;
            type_ = next;
            ChangeStayTime();
        }
    }
}
