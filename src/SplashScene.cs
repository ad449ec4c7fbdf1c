/*
 * Plays the splash screen. Start loads one logo into imageList, sizes it to a third of the screen
 * width, places it at 0,0 and starts a fade of 1.5 seconds in and 2 seconds out. Update loads the
 * title scene once the fade reports it has ended.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン：スプラッシュスクリーン
/// </summary>
public class SplashScene : MonoBehaviour
{
    [SerializeField]
    private ImageList imageList;
    // フェードイン・フェードアウトクラス
    [SerializeField]
    private FadeInFadeOut fadeInfadeout_;

    // Start is called before the first frame update
    void Start()
    {
        int logoNum = imageList.LoadImage("Images/PersonalLogo/PersonalLogo");
        imageList.SetSize(logoNum, Screen.width / 3, Screen.width / 3);
        imageList.SetUnityPostion(logoNum, 0f, 0f);
        float[] inTimes = new float[1];
        // The time arrays hold one entry, so this relies on LoadImage returning 0; any other index
        // would throw.
        inTimes[logoNum] = 1.5f;
        float[] outTimes = new float[1];
        outTimes[logoNum] = 2f;
        fadeInfadeout_.SetTransitionOfImageList(imageList, imageList.GetMaxImageCount(), inTimes, outTimes);
        fadeInfadeout_.StartTransition();
    }

    // Update is called once per frame
    void Update()
    {
        // 画面遷移
        if (fadeInfadeout_.IsEndTransition())
        {
            SceneManager.LoadScene("TitleScene");
        }
    }
}
