/*
 * Moves the native window while the left mouse button is dragged. A press records where inside the
 * window the cursor is and the cursor's screen position from GetCursorPos. While the button is
 * held, each frame the cursor has moved, SetWindowPos places the window so that the same point
 * stays under the cursor. Releasing the button returns to waiting.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// ウィンドウを動かすクラス
/// </summary>
public class WindowDragger : MonoBehaviour
{
    private nint window;
    private POINT p;
    private Vector3 beforepos;
    private Vector2 screenSize_;

    // マウスの状態
    private MOUSE_STATE state_;
    //ウィンドウポジションの設定
    [DllImport("User32.dll")]
    private static extern int SetWindowPos(nint hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    [DllImport("User32.dll")]
    static extern bool GetCursorPos(out POINT lppoint);
    //ウィンドウハンドルの取得
    [DllImport("User32.dll")]
    private static extern nint GetActiveWindow();

    private void Awake()
    {
        p.X = 1000;
        p.Y = 500;
        //ウィンドウハンドルの取得
        window = GetActiveWindow();
        // マウスの初期化
        state_ = MOUSE_STATE.STATE_STAY;
    }

    // Start is called before the first frame update
    void Start()
    {
        
        screenPoint_ = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state_)
        {
            // 左クリックでドラッグ開始
            case MOUSE_STATE.STATE_STAY:
                if (Input.GetMouseButtonDown(0))
                {
                    // ウィンドウ内のどこを掴んだか覚える（Unityの座標は下から上）
                    screenPoint_ = Input.mousePosition;
                    screenSize_ = new Vector2(Screen.width, Screen.height);
                    // Unity's mouse position counts y from the bottom of the window, while
                    // GetCursorPos gives screen coordinates counted from the top, so both are
                    // kept.
                    GetCursorPos(out p);
                    beforepos = new Vector3(p.X, p.Y, 0f);
                    state_ = MOUSE_STATE.STATE_DRAG;
                }
                break;
            // ドラッグ中：掴んだ点がカーソルの下に来るようにウィンドウを動かす
            case MOUSE_STATE.STATE_DRAG:
                if (Input.GetMouseButtonUp(0))
                {
                    state_ = MOUSE_STATE.STATE_STAY;
                    break;
                }
                GetCursorPos(out p);
                // The window's top-left is the cursor minus the grab offset, with y flipped by
                // subtracting from the height. Example: an 800-high window grabbed at Unity (100,
                // 700) is 100 down from its top, so a cursor at (500, 400) puts the window at
                // (400, 300). The flags make the zero size and insert-after arguments ignored.
                if (p.X != beforepos.x || p.Y != beforepos.y)
                {
                    // SWP_NOSIZE | SWP_NOZORDER
                    SetWindowPos(window, 0, p.X - (int)screenPoint_.x, p.Y - (int)(screenSize_.y - screenPoint_.y), 0, 0, 0x0001 | 0x0004);
                    beforepos = new Vector3(p.X, p.Y, 0f);
                }
                break;
            default:
                break;
        }
    }

    // カーソルポジション構造体
    private struct POINT
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
    private Vector3 screenPoint_;
}
