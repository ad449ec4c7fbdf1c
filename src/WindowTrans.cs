/*
 * In Awake, before the first frame, takes the active window, makes it a layered window, strips its
 * caption and border, and sets a colour key so pixels of that one colour are drawn transparent.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// ウィンドウを透明にするクラス
/// </summary>
public class WindowTrans : MonoBehaviour
{
    [DllImport("User32.dll")]
    private static extern nint GetActiveWindow();
    //ウィンドウのサイズの切り替えをするためのライブラリ
    [DllImport("user32.dll")]
    static extern uint GetWindowLong(nint hWnd, int nIndex);
    [DllImport("User32.dll")]
    private static extern int SetWindowLong(nint hWnd, int nIndex, uint dwNewLong);
    [DllImport("user32.dll")]
    static extern bool SetLayeredWindowAttributes(nint hwnd,uint crKey, byte bAlpha, uint dwFlags);
    //以下ウィンドウ操作の定数　Unityのビルドしたウィンドウに対して使用されている値
    //ウィンドウの枠・サイズ関係の定数
    private const int WS_BORDER = 0x00800000;
    private const int WS_DLGFRAME = 0x00400000;
    /// <summary>
    /// A window has a caption only when both of these bits are set.
    /// </summary>
    private const int WS_CAPTION = WS_BORDER | WS_DLGFRAME;
    private nint window;
    //Awakeを使っているのはスクリーンのサイズを変更する前に透過の設定をしないと
    //ウィンドウが一瞬（数ミリ秒）透過しないから
    private void Awake()
    {
        // Index -20 (GWL_EXSTYLE) is then replaced wholly by the layered flag. Index -16
        // (GWL_STYLE) has the caption bits flipped by XOR, which clears them when both are set, as
        // they are on a captioned window.
        window = GetActiveWindow();
        //やりたいこと:ウィンドウサイズを枠なしで完全透明にする
        //補足：透明はアルファが0の時
        // 0x00080000は unity editorのWS_EX_LAYEREDでしかだめ
        //これが一番最初の行動でないと重大な画面のバグが発生する
        SetWindowLong(window, -20, 0x00080000);
        //ウィンドウスタイルの取得
        uint windowStyle = GetWindowLong(window, -16);
        // 枠を消す
        SetWindowLong(window, -16, windowStyle ^ WS_CAPTION);

        // Flag 1 is LWA_COLORKEY, so the zero alpha argument is ignored and only pixels matching
        // the COLORREF key become transparent.
        SetLayeredWindowAttributes(window, 0x00272727, 0, 0x00000001);
    }
}
