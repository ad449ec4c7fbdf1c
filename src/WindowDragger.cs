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
        // Starting cursor value until a real one is read.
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
        
    }

    // カーソルポジション構造体
    private struct POINT
    {
        /// <summary>
        /// Two 32-bit ints in order, matching the layout GetCursorPos writes.
        /// </summary>
        public int X { get; set; }
        public int Y { get; set; }
    }
    private Vector3 screenPoint_;
}
