using UnityEngine;

/// <summary>
/// CG画面、スタンプの腕の動き制御クラス
/// </summary>
public class ArmController : MonoBehaviour
{
    // 最低待機時間
    [SerializeField]
    private float MIN_STAY_TIME_ = 15f;
    // 最大待機時間
    /// <summary>
    /// Wait before each motion is picked between the minimum and maximum, e.g. 15 to 25 seconds.
    /// </summary>
    [SerializeField]
    private float MAX_STAY_TIME_ = 25f;
    // 腕の動く最小時間
    [SerializeField]
    private float MIN_MOVE_TIME_ = 2f;
    // 腕の動く最大時間
    [SerializeField]
    private float MAX_MOVE_TIME_ = 3f;
    // 画面右側に行く最小待機時間
    [SerializeField]
    private float MIN_RIGHT_STAY_TIME_ = 2f;
    // 画面右側に行く最大待機時間
    /// <summary>
    /// Equal to the minimum, so the pause after the first swing is always exactly 2 seconds.
    /// </summary>
    [SerializeField]
    private float MAX_RIGHT_STAY_TIME_ = 2f;
    [SerializeField]
    private GameObject arm_;
    [SerializeField]
    private Vector3 right_;
    [SerializeField]
    private Vector3 left_;

    // 最初の腕の角度
    private Vector3 init_;
    // 経過時間
    private float elpasedTime_;
    // 動かすための時間
    private float time_;
    // 腕の動きのタイプ
    private NECK_TYPE type_;

    // Start is called before the first frame update
    void Start()
    {
        elpasedTime_ = 0f;
        type_ = NECK_TYPE.STAY;
        // The starting angle is kept so each cycle ends back where the arm began.
        init_ = arm_.transform.localRotation.eulerAngles;
        ChangeStayTime();
    }

    // Update is called once per frame
    void Update()
    {
        elpasedTime_ += Time.deltaTime;
        // Cycle: rest, swing from the start angle to right_, pause, swing to left_, pause, return
        // to the start angle, then rest again.
        switch (type_)
        {
            case NECK_TYPE.STAY:
                ExeStay(NECK_TYPE.RIGHT);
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
        // The pause before the swing to left_ uses its own shorter range.
        if (type_ == NECK_TYPE.RIGHT_STAY)
        {
            time_ = Random.Range(MIN_RIGHT_STAY_TIME_, MAX_RIGHT_STAY_TIME_);
            return;
        }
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
        // Progress 0 to 1 over the drawn time, e.g. 1.5 of 3 seconds gives 0.5.
        float now = elpasedTime_ / time_;
        if (now > 1.0f)
        {
            now = 1.0f;
        }
        Vector3 eu = Vector3.Lerp(start, target, now);
        arm_.transform.localRotation = Quaternion.Euler(eu);
        // The time is reset on each change of state so the next state starts from zero.
        if (elpasedTime_ >= time_)
        {
            elpasedTime_ = 0f;
            type_ = next;
            ChangeStayTime();
        }
    }
}
