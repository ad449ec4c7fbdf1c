/*
 * Fades a list of images one after another, each from transparent to opaque and back, using that
 * image's own in and out times. Callers set the list and times, call StartTransition, then poll
 * IsEndTransition; Update does nothing until the start.
 */
using UnityEngine;

/// <summary>
/// フェードイン・フェードアウトクラス：画像を一枚ずつ順にフェードイン、フェードアウトさせる
/// </summary>
public class FadeInFadeOut : MonoBehaviour
{
    private ImageList imageList_;
    // 画像の数
    private int count_;
    // フェードインの時間
    private float[] inTimes_;
    // フェードアウトの時間
    private float[] outTimes_;
    // 今の画像の番号
    private int num_;
    // 経過時間
    private float elpasedTime_;
    // 開始したか
    private bool isStart_;

    // 遷移させる画像と時間を設定する
    public void SetTransitionOfImageList(ImageList imageList, int count, float[] inTimes, float[] outTimes)
    {
        imageList_ = imageList;
        count_ = count;
        inTimes_ = inTimes;
        outTimes_ = outTimes;
    }

    // 遷移開始
    public void StartTransition()
    {
        num_ = 0;
        elpasedTime_ = 0f;
        isStart_ = true;
    }

    // 全ての画像が終わったか
    public bool IsEndTransition()
    {
        // With a count of zero this turns true right after the start.
        return isStart_ && num_ >= count_;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isStart_ || num_ >= count_)
        {
            return;
        }
        elpasedTime_ += Time.deltaTime;
        float inTime = inTimes_[num_];
        float outTime = outTimes_[num_];
        // フェードイン中は0から1へ、その後フェードアウトで1から0へ
        float alpha = elpasedTime_ < inTime ? elpasedTime_ / inTime : 1f - (elpasedTime_ - inTime) / outTime;
        imageList_.SetAlpha(num_, Mathf.Clamp01(alpha));
        // Example: in 0.75 s and out 1 s give alpha 0.67 at 0.5 s and 0.5 at 1.25 s, and the next
        // image starts at 1.75 s.
        if (elpasedTime_ >= inTime + outTime)
        {
            // 次の画像へ
            elpasedTime_ = 0f;
            num_++;
        }
    }
}
