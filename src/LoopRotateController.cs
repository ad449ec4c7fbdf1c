/*
 * Swings rotateObj_ back and forth between the Euler angles left_ and right_, each swing taking
 * MOVE_TIME_ seconds. Update advances a shared elapsed timer and switches on type_. With isStay_
 * set, a STAY_RIGHT or STAY_LEFT pause of STAY_TIME_ seconds follows each swing; otherwise the
 * swings chain directly. Because the cycle starts at RIGHT, the first frame snaps the object to
 * near left_, whatever its rotation in the scene.
 */
using UnityEngine;

/// <summary>
/// CG画面、左右に回転させる処理
/// </summary>
public class LoopRotateController : MonoBehaviour
{
    // 何秒かけて動くか決める
    [SerializeField]
    private float MOVE_TIME_ = 2f;
    // 何秒待つ決める
    [SerializeField]
    private float STAY_TIME_ = 1f;
    // 止まるかどうか
    [SerializeField]
    private bool isStay_ = true;
    [SerializeField]
    private GameObject rotateObj_;
    [SerializeField]
    private Vector3 right_;
    [SerializeField]
    private Vector3 left_;

    // 経過時間
    private float elpasedTime_;
    // 挙動
    private LOOP_ROTATE_TYPE type_;
    // Start is called before the first frame update
    void Start()
    {
        // 初期化
        elpasedTime_ = 0f;
        type_ = LOOP_ROTATE_TYPE.RIGHT;
    }

    // Update is called once per frame
    void Update()
    {
        elpasedTime_ += Time.deltaTime;
        switch (type_)
        {
            // 右に行く
            case LOOP_ROTATE_TYPE.RIGHT:
                // 止まるとき
                if (isStay_)ExeMove(LOOP_ROTATE_TYPE.STAY_RIGHT, left_, right_);
                else ExeMove(LOOP_ROTATE_TYPE.LEFT, left_, right_);
                break;
            case LOOP_ROTATE_TYPE.STAY_RIGHT:
                ExeStay(LOOP_ROTATE_TYPE.LEFT);
                break;
            // 左に行く
            case LOOP_ROTATE_TYPE.LEFT:
                if (isStay_) ExeMove(LOOP_ROTATE_TYPE.STAY_LEFT, right_, left_);
                else ExeMove(LOOP_ROTATE_TYPE.RIGHT, right_, left_);
                break;
            case LOOP_ROTATE_TYPE.STAY_LEFT:
                ExeStay(LOOP_ROTATE_TYPE.RIGHT);
                break;
            default:
                break;
        }
    }
    // 止まった時の処理
    private void ExeStay(LOOP_ROTATE_TYPE next)
    {
        if (elpasedTime_ >= STAY_TIME_)
        {
            elpasedTime_ = 0f;
            type_ = next;
        }
    }
    // 経過時間で動く処理
    private void ExeMove(LOOP_ROTATE_TYPE next, Vector3 start, Vector3 target)
    {
        // 何％が経過しているか判断している
        float now = elpasedTime_ / MOVE_TIME_;
        // 100％以上にならないよ！
        if (now > 1.0f)
        {
            now = 1.0f;
        }
        // Angles are interpolated component by component before conversion. For example, left_
        // (0,-30,0) to right_ (0,30,0) passes through (0,0,0) at now 0.5.
        Vector3 eu = Vector3.Lerp(start, target, now);
        rotateObj_.transform.localRotation = Quaternion.Euler(eu);
        if (elpasedTime_ >= MOVE_TIME_)
        {
            // Resetting to zero rather than subtracting drops the last frame's overshoot, so the
            // next phase starts from a clean count.
            elpasedTime_ = 0f;
            type_ = next;
        }
    }
}
