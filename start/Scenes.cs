/*
 * Each builder runs while Player is loading a scene and creates the named objects and scripts that
 * scene needs. Names matter, since GameHost.Click and the tests find objects by name, and because
 * Player delays Awake during loading, every field set here is in place before any Awake runs.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 起動プログラムのシーン：Unity のシーンファイルの代わりに、各スクリプトが読むオブジェクトだけをコードで作る。
/// シリアライズされるフィールドは Unity の読み込みと同じくリフレクションで入れる。
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Player.Register("SplashScene", Splash);
        Player.Register("TitleScene", Title);
        // Both select screens share one builder, differing only in the name prefix and the field
        // that links each button back to its screen.
        Player.Register("SelectPuzzleScene", () => Select<SelectPuzzleScene>("Puzzle", "puzzleScene_"));
        Player.Register("SelectCGScene", () => Select<SelectCGScene>("CG", "cgScene_"));
        Player.Register("PuzzleScene", Puzzle);
        Player.Register("CGScene", CG);
    }

    private static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the root; an inactive object also hides all its
        // children.
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    private static T Add<T>(GameObject obj, params (string field, object value)[] fields) where T : MonoBehaviour, new()
    {
        T script = obj.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            // Public and private instance fields are both found; a misspelled name makes GetField
            // return null, so SetValue throws while the scene is built.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }
        return script;
    }

    private static void Splash()
    {
        GameObject splash = Obj("Splash");
        Add<SplashScene>(splash, ("imageList", Add<ImageList>(splash)), ("fadeInfadeout_", Add<FadeInFadeOut>(splash)));
    }

    private static void Title()
    {
        // The close button is a child of this hidden panel, so it shows only while the panel does.
        GameObject setting = Obj("SettingPanel", active: false);
        TitleScene title = Add<TitleScene>(Obj("Title"), ("setting_", setting));
        foreach (TITLE_BUTTONS type in Enum.GetValues<TITLE_BUTTONS>())
        {
            GameObject button = Obj(type.ToString(), type == TITLE_BUTTONS.CLOSE_SETTING ? setting : null);
            Add<TitleSceneButton>(button, ("type_", type), ("titleScene_", title));
        }
    }

    // 五つのパズル、それぞれ一つの難易度（番号は0から）
    private static void Select<T>(string prefix, string sceneField) where T : MonoBehaviour, new()
    {
        // The arrays are handed over empty and filled afterwards; the script sees the entries
        // because it holds the same array objects.
        GameObject[] unlock = new GameObject[PuzzleInfo.MAX_PUZZLE_COUNT_];
        GameObject[] locked = new GameObject[unlock.Length];
        T select = Add<T>(Obj(typeof(T).Name), ("unlockButtons_", unlock), ("lockedButtons_", locked));
        for (int i = 0; i < unlock.Length; i++)
        {
            unlock[i] = Obj(prefix + (i + 1));
            // Button i gets index i and the difficulty of the same ordinal, so Puzzle3 gets 2 and
            // PUZZLE_2x4.
            Add<SelectPuzzleButton>(unlock[i], (sceneField, select), ("num_", i), ("difficulty_", (PUZZLE_DIFFICULTY)i));
            locked[i] = Obj("Locked" + prefix + (i + 1));
        }
    }

    private static void Puzzle()
    {
        GameObject[] pictures = new GameObject[PuzzleInfo.MAX_PUZZLE_COUNT_];
        for (int i = 0; i < pictures.Length; i++)
        {
            pictures[i] = Obj("Picture" + (i + 1));
        }
        GameObject board = Obj("Puzzle");
        GameObject reset = Obj("Reset");
        // stayTime_ is set to 3; the tests see the CG scene open between 2.9 s and 3.1 s after a
        // solve.
        PuzzleController controller = Add<PuzzleController>(Obj("PuzzleController"),
            ("toPuzzleObjs_", pictures), ("puzzle_", Add<ST_PuzzleDisplay>(board)), ("toHideObjs_", new[] { board, reset }),
            ("completeParticle_", Obj("CompleteEffect", active: false)), ("loadingObj_", Obj("Loading")), ("stayTime_", 3f));
        Add<ResetPuzzleButton>(reset, ("controller_", controller));
    }

    private static void CG()
    {
        GameObject cg = Obj("CG");
        Add<WindowTrans>(cg);
        Add<WindowDragger>(cg);
        GameObject backPuzzle = Obj("BackToPuzzleSelect");
        // Both back buttons reuse TitleSceneButton with the PUZZLE or CG type and leave
        // titleScene_ unset.
        Add<TitleSceneButton>(backPuzzle, ("type_", TITLE_BUTTONS.PUZZLE));
        GameObject backCG = Obj("BackToCGSelect");
        Add<TitleSceneButton>(backCG, ("type_", TITLE_BUTTONS.CG));
        Add<CGButtonController>(cg, ("backSelectPuzzleButton_", backPuzzle), ("backSelectCGButton_", backCG));

        // キャラクター
        GameObject body = Obj("Body");
        Add<BoneController>(body, ("neck_", body));
        GameObject bust = Obj("Bust", body);
        Add<BreathController>(bust, ("body_", bust));
        GameObject neck = Obj("Neck", body);
        // right_ and left_ are z rotations in degrees: the neck turns to -8 and 8, the arm to -15
        // and 10, the hair to 5 and -5.
        Add<NeckController>(neck, ("neck_", neck), ("right_", new Vector3(0f, 0f, -8f)), ("left_", new Vector3(0f, 0f, 8f)));
        GameObject arm = Obj("Arm", body);
        Add<ArmController>(arm, ("arm_", arm), ("right_", new Vector3(0f, 0f, -15f)), ("left_", new Vector3(0f, 0f, 10f)));
        GameObject hair = Obj("Hair", neck);
        Add<LoopRotateController>(hair, ("rotateObj_", hair), ("right_", new Vector3(0f, 0f, 5f)), ("left_", new Vector3(0f, 0f, -5f)));

        // 着せ替え（最初は1番目を着ている）
        GameObject[] costumes = new GameObject[3];
        for (int i = 0; i < costumes.Length; i++)
        {
            // Only the first costume starts active; the buttons pass indices 0 to 2 to the shared
            // CostumeController.
            costumes[i] = Obj("Costume" + (i + 1), body, i == 0);
        }
        CostumeController costume = Add<CostumeController>(cg, ("objs_", costumes));
        for (int i = 0; i < costumes.Length; i++)
        {
            Add<CostumeButton>(Obj("CostumeButton" + (i + 1)), ("num_", i), ("costumeController_", costume));
        }

        // 右クリックのメニュー
        GameObject menu = Obj("Menu", active: false);
        GameObject frame = Obj("Frame", active: false);
        // The toggle, end and close buttons are children of the hidden Menu, so they can be
        // clicked only while it shows.
        GameObject toggle = Obj("FrameToggle", menu);
        Add<PlayScene_FrameButton>(toggle, ("toggle_", Add<Toggle>(toggle)), ("frame_", frame));
        Add<PlayScene_GameEndButton>(Obj("GameEndButton", menu));
        Add<PlayScene>(cg, ("ui_", menu), ("closeButton_", Add<PlayScene_CloseButton>(Obj("CloseButton", menu))));
    }
}
