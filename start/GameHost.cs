/*
 * Each command becomes input plus frames of a fixed 1/60 s, and Mouse, Button and Click each end
 * with one frame, so their effect is in place before the next command is read. Besides feeding
 * Input, the cursor position is stored and the real cursor is moved with SetCursorPos. Screen
 * turns the current state into text: visible objects, any running puzzle grid, stored achievements
 * and the window's style and layered settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 起動プログラム：Unity の役だけをする。シーンを登録して SplashScene から始め、標準入力の命令でフレームを進める。
/// マウスの位置は画面（デスクトップ）の左上から数え、スクリプトにはウィンドウの左下からの位置で渡す。
/// </summary>
public class GameHost
{
    // 1フレームの時間（60fps）
    public const float FRAME_TIME_ = 1f / 60f;

    [DllImport("user32.dll")]
    private static extern nint GetActiveWindow();
    [DllImport("user32.dll")]
    private static extern bool SetCursorPos(int x, int y);
    [DllImport("user32.dll")]
    private static extern uint GetWindowLong(nint hWnd, int nIndex);
    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(nint hWnd, out RECT rect);

    public struct RECT
    {
        public int left, top, right, bottom;
    }

    private int cursorX_, cursorY_;

    /// <summary>
    /// The order matters: Reset drops the previous objects and scenes, the save folder must be set
    /// before any script reads it, and LoadNow throws ArgumentException unless its scene was
    /// registered first.
    /// </summary>
    public GameHost(string saveFolder)
    {
        Player.Reset();
        Application.persistentDataPath = saveFolder;
        Scenes.Register();
        Player.LoadNow("SplashScene");
    }

    public bool IsQuit => Application.isQuit;

    public RECT Window()
    {
        // The calling thread's active window is taken as the game window.
        GetWindowRect(GetActiveWindow(), out RECT rect);
        return rect;
    }

    // 一フレーム進める
    public void Frame()
    {
        RECT rect = Window();
        // Example: a cursor at (600, 400) with window left 100 and bottom 1180 gives (500, 780), y
        // counted up from the window's bottom.
        Input.mousePosition = new Vector3(cursorX_ - rect.left, rect.bottom - cursorY_, 0f);
        Player.Frame(FRAME_TIME_);
    }

    public void Wait(float seconds)
    {
        // Frames are seconds times 60, rounded, so 0.75 s runs 45 frames and 0.005 s runs none.
        for (int i = 0; i < Math.Round(seconds / FRAME_TIME_); i++)
        {
            Frame();
        }
    }

    public void Mouse(int x, int y)
    {
        cursorX_ = x;
        cursorY_ = y;
        SetCursorPos(x, y);
        Frame();
    }

    public void Button(int button, bool pressed)
    {
        // The flag holds only through the next frame, so pressing then releasing gives one frame
        // with Down true and a later one with Up true.
        Input.SetMouseButton(button, pressed);
        Frame();
    }

    // UIのボタンを押す：ボタンは OnClick、トグルは切り替えて OnChange を呼ぶ。隠れたものは押せない
    public void Click(string name)
    {
        // With duplicate names the first visible object created wins; a hidden one throws
        // ArgumentException, which Main prints as an error.
        GameObject obj = Player.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? throw new ArgumentException($"'{name}' is not on the screen");
        Toggle toggle = obj.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
        {
            // Each MonoBehaviour on the object is tried and those without a public method of that
            // name are skipped; DoNotWrapExceptions lets a handler's own exception reach the
            // caller unchanged.
            script.GetType().GetMethod(toggle != null ? "OnChange" : "OnClick")?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
        Frame();
    }

    // 画面：シーン名、表示中のオブジェクトと動いているもの、パズル、実績、ウィンドウ
    public string Screen()
    {
        StringBuilder text = new StringBuilder($"scene: {Player.SceneName}\n");
        foreach (GameObject obj in Player.Objects.Where(o => o.activeInHierarchy))
        {
            text.Append("  " + obj.name);
            if (obj.GetComponent<Image>() is Image image)
            {
                text.Append($"  image {(image.sprite != null ? "loaded" : "missing")}, alpha {image.color.a:F2}, size {image.rectTransform.sizeDelta.x}x{image.rectTransform.sizeDelta.y} at {image.transform.localPosition} from the centre");
            }
            Vector3 rotation = obj.transform.localRotation.eulerAngles;
            Vector3 scale = obj.transform.localScale;
            // Rotation and scale are printed only when they differ from zero angles and unit
            // scale.
            text.Append(rotation.x != 0f || rotation.y != 0f || rotation.z != 0f ? "  rotation " + rotation : "");
            text.Append(scale.x != 1f || scale.y != 1f || scale.z != 1f ? $"  scale ({scale.x:F3}, {scale.y:F3}, {scale.z:F3})" : "");
            text.AppendLine(obj.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? "  [on]" : "  [off]") : "");
            if (obj.GetComponent<ST_PuzzleDisplay>() is ST_PuzzleDisplay puzzle && puzzle.IsPuzzleStart())
            {
                // Cells use integer division of the fixed screen size; a 2x3 board on 1920x1080
                // gives 640x540 px cells.
                text.AppendLine($"  puzzle {puzzle.Height} rows x {puzzle.Width} columns; a cell is {UnityEngine.Screen.width / puzzle.Width}x{UnityEngine.Screen.height / puzzle.Height} px from the window's top left; . is the gap");
                for (int row = 0; row < puzzle.Height; row++)
                {
                    text.AppendLine("    " + string.Concat(puzzle.Tiles.Skip(row * puzzle.Width).Take(puzzle.Width).Select(t => (t == 0 ? "." : t.ToString()).PadLeft(3))));
                }
            }
        }
        text.AppendLine("achievements: " + (SteamUserStats.Stored.Count > 0 ? string.Join(", ", SteamUserStats.Stored) : "none"));
        RECT rect = Window();
        uint style = GetWindowLong(GetActiveWindow(), -16);
        uint exStyle = GetWindowLong(GetActiveWindow(), -20);
        // Key, alpha and flags are read from data exports named layered_key, layered_alpha and
        // layered_flags of the user32 library resolved for this assembly.
        nint user32 = NativeLibrary.Load("user32.dll", typeof(GameHost).Assembly, null);
        text.AppendLine($"window: at ({rect.left}, {rect.top}), {rect.right - rect.left}x{rect.bottom - rect.top}, style 0x{style:X8} ({((style & 0x00C00000) == 0x00C00000 ? "caption" : "no caption")}), "
            + $"exstyle 0x{exStyle:X8} ({((exStyle & 0x00080000) != 0 ? "layered" : "not layered")}), colour key 0x{Marshal.ReadInt32(NativeLibrary.GetExport(user32, "layered_key")):X6}, "
            + $"alpha {Marshal.ReadByte(NativeLibrary.GetExport(user32, "layered_alpha"))}, flags {Marshal.ReadInt32(NativeLibrary.GetExport(user32, "layered_flags"))}");
        return text.ToString();
    }

    // 命令：wait 秒 / click 名前 / mouse X Y / press X Y / release X Y / rightclick / show
    public static void Main(string[] args)
    {
        // Only the exact pair --save FOLDER is honoured; any other arguments fall back to a save
        // folder under the current directory.
        string save = args.Length == 2 && args[0] == "--save" ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        GameHost game = new GameHost(save);
        Console.WriteLine($"save folder: {save}\ncommands: wait SECONDS | click NAME | mouse X Y | press X Y | release X Y | rightclick | show");
        string line;
        // Quit is checked before each read, so no command after one that quits is read.
        while (!game.IsQuit && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces are dropped, and a blank line yields no words, which FirstOrDefault
            // turns into the null case.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only bad names, unparsable numbers and missing words are caught below and printed as
            // an error, and the loop goes on; any other exception leaves Main.
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "wait": game.Wait(float.Parse(words[1])); break;
                    case "click": game.Click(words[1]); break;
                    case "mouse": game.Mouse(int.Parse(words[1]), int.Parse(words[2])); break;
                    case "press":
                    case "release":
                        game.Mouse(int.Parse(words[1]), int.Parse(words[2]));
                        game.Button(0, words[0] == "press");
                        break;
                    case "rightclick":
                        game.Button(1, true);
                        game.Button(1, false);
                        break;
                    case "show": Console.Write(game.Screen()); break;
                    case null: break;
                    default: Console.WriteLine($"unknown command '{words[0]}'"); break;
                }
            }
            catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        Console.WriteLine(game.IsQuit ? "the game has quit" : "end of input");
    }
}
