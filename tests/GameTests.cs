/*
 * Each test builds a fresh host on its own temporary save folder, reaches a screen by waiting and
 * clicking, then checks visible objects, the save file or stored achievements; Dispose deletes the
 * folder. Lookups see only objects active in the hierarchy, matched by exact name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Steamworks;
using UnityEngine;
using Xunit;

// 起動プログラムが登録するシーンを、プレイヤーと同じく入力とフレームで動かす
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so every test gets its own folder.
    /// </summary>
    private readonly string save_ = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
    private string SaveFile => Path.Combine(save_, SaveData.FILE_NAME_);

    public void Dispose()
    {
        if (Directory.Exists(save_)) Directory.Delete(save_, true);
    }

    // 新しく起動する（メモリのセーブ情報も起動時と同じく空にする）
    private GameHost Launch(string saved = null)
    {
        // saveInfo_ is static, so without this reset flags from an earlier launch in the same
        // process would carry over.
        PuzzleInfo.saveInfo_ = new PuzzleSaveInfo(false, null);
        if (saved != null)
        {
            Directory.CreateDirectory(save_);
            File.WriteAllText(SaveFile, saved);
        }
        return new GameHost(save_);
    }

    private static GameObject Find(string name) => Player.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Only the prefix plus one digit matches, so Shown("Puzzle") gives Puzzle1 but not
    /// LockedPuzzle1.
    /// </summary>
    private static string[] Shown(string prefix) =>
        Player.Objects.Where(o => o.activeInHierarchy && Regex.IsMatch(o.name, $"^{prefix}\\d$")).Select(o => o.name).ToArray();

    private static Vector3 Euler(string name) => Find(name).transform.localRotation.eulerAngles;

    private GameHost ToTitle(string saved = null)
    {
        GameHost game = Launch(saved);
        // 3.6 s is past the point where the splash test sees the title scene load.
        game.Wait(3.6f);
        return game;
    }

    // パズルを選んで解く（幅優先探索で最短の手順を探し、マスをクリックする）
    private static void Solve(GameHost game)
    {
        ST_PuzzleDisplay puzzle = Find("Puzzle").GetComponent<ST_PuzzleDisplay>();
        int width = puzzle.Width;
        // Tile t becomes the character '0'+t, so tile 10 is ':' and the gap is '0'.
        string start = string.Concat(puzzle.Tiles.Select(t => (char)('0' + t)));
        // Goal: tiles 1 to n-1 in order with the gap last, as in ST_PuzzleDisplay's solved layout.
        string goal = string.Concat(Enumerable.Range(1, start.Length - 1).Select(t => (char)('0' + t))) + "0";
        // from maps each reached state to its predecessor and the cell clicked to reach it.
        Dictionary<string, (string before, int cell)> from = new() { [start] = (null, -1) };
        Queue<string> queue = new Queue<string>(new[] { start });
        while (!from.ContainsKey(goal))
        {
            string state = queue.Dequeue();
            int gap = state.IndexOf('0');
            foreach (int cell in new[] { gap - 1, gap + 1, gap - width, gap + width })
            {
                // Skips cells off the board and sideways moves that would wrap rows; on width 3,
                // gap 3 cannot take cell 2.
                if (cell < 0 || cell >= state.Length || (Math.Abs(cell - gap) == 1 && cell / width != gap / width)) continue;
                // The clicked tile takes the gap's place and the gap takes its cell, as
                // ST_PuzzleDisplay's Slide does.
                char[] next = state.ToCharArray();
                (next[gap], next[cell]) = (state[cell], '0');
                if (from.TryAdd(new string(next), (state, cell))) queue.Enqueue(new string(next));
            }
        }
        List<int> cells = new List<int>();
        // Walking back from the goal and inserting at the front leaves cells in click order.
        for (string state = goal; from[state].before != null; state = from[state].before) cells.Insert(0, from[state].cell);
        GameHost.RECT window = game.Window();
        int cellWidth = Screen.width / width, cellHeight = Screen.height / puzzle.Height;
        foreach (int cell in cells)
        {
            // Clicks each cell's centre in desktop coordinates; with the window at (0, 0) on a 2x3
            // board, cell 4 is clicked at (960, 810).
            game.Mouse(window.left + cell % width * cellWidth + cellWidth / 2, window.top + cell / width * cellHeight + cellHeight / 2);
            game.Button(0, true);
            game.Button(0, false);
        }
    }

    [Fact]
    public void Splash_FadesTheLogoInAndOutThenOpensTheTitle()
    {
        GameHost game = Launch();
        // Alpha is checked at 0.75, 1.5 and 2.5 s in all, and the scene at 2.5 and 3.6 s.
        game.Wait(0.75f);
        UnityEngine.UI.Image logo = Find("Images/PersonalLogo/PersonalLogo").GetComponent<UnityEngine.UI.Image>();
        Assert.NotNull(logo.sprite);
        Assert.Equal(Screen.width / 3, logo.rectTransform.sizeDelta.x);
        Assert.Equal("(0.00, 0.00, 0.00)", logo.transform.localPosition.ToString());
        Assert.InRange(logo.color.a, 0.45f, 0.55f);
        game.Wait(0.75f);
        Assert.InRange(logo.color.a, 0.97f, 1f);
        game.Wait(1f);
        Assert.InRange(logo.color.a, 0.45f, 0.55f);
        Assert.Equal("SplashScene", Player.SceneName);
        game.Wait(1.1f);
        Assert.Equal("TitleScene", Player.SceneName);
    }

    [Fact]
    public void Title_ButtonsOpenTheSettingsTheSelectScreensAndQuit()
    {
        GameHost game = ToTitle();
        // CLOSE_SETTING exists but sits under the hidden panel, so Find gives null.
        Assert.Null(Find("CLOSE_SETTING"));
        game.Click("OPEN_SETTING");
        Assert.NotNull(Find("SettingPanel"));
        game.Click("CLOSE_SETTING");
        Assert.Null(Find("SettingPanel"));
        game.Click("CG");
        Assert.Equal("SelectCGScene", Player.SceneName);
        // Every scene change leaves the title, so each further button needs a fresh launch.
        game = ToTitle();
        game.Click("PUZZLE");
        Assert.Equal("SelectPuzzleScene", Player.SceneName);
        game = ToTitle();
        game.Click("QUIT");
        Assert.True(game.IsQuit);
    }

    [Fact]
    public void PuzzleSelect_WithoutASave_WritesOneAndOpensOnlyTheFirstPuzzle()
    {
        GameHost game = ToTitle();
        game.Click("PUZZLE");
        Assert.Equal("0,0,0,0,0", File.ReadAllText(SaveFile));
        Assert.Equal(new[] { "Puzzle1" }, Shown("Puzzle"));
        Assert.Equal(new[] { "LockedPuzzle2", "LockedPuzzle3", "LockedPuzzle4", "LockedPuzzle5" }, Shown("LockedPuzzle"));
        // Puzzle2 is not shown, so Click throws ArgumentException instead of loading.
        Assert.Throws<ArgumentException>(() => game.Click("Puzzle2"));
        game.Click("Puzzle1");
        Assert.Equal(("PuzzleScene", 0, PUZZLE_DIFFICULTY.PUZZLE_2x3), (Player.SceneName, PuzzleInfo.puzzleNum_, PuzzleInfo.difficulty_));
    }

    [Theory]
    [InlineData("1,0,1,0,0", new[] { "Puzzle1", "Puzzle3", "Puzzle4" })]
    [InlineData("0,1,0,0,0", new[] { "Puzzle1", "Puzzle2" })]
    [InlineData("1,1,1,1,1", new[] { "Puzzle1", "Puzzle2", "Puzzle3", "Puzzle4", "Puzzle5" })]
    public void PuzzleSelect_OpensTheFirstTheClearedAndTheOneAfterTheHighestOnceTheFirstIsCleared(string saved, string[] open)
    {
        GameHost game = ToTitle(saved);
        game.Click("PUZZLE");
        Assert.Equal(open, Shown("Puzzle"));
        Assert.Equal(5 - open.Length, Shown("LockedPuzzle").Length);
    }

    [Fact]
    public void CGSelect_OpensOnlyClearedIllustrationsAndShowsTheBackButtonToCGSelect()
    {
        GameHost game = ToTitle("1,0,1,0,0");
        game.Click("CG");
        Assert.Equal(new[] { "CG1", "CG3" }, Shown("CG"));
        Assert.Equal(new[] { "LockedCG2", "LockedCG4", "LockedCG5" }, Shown("LockedCG"));
        game.Click("CG3");
        Assert.Equal("CGScene", Player.SceneName);
        Assert.Null(Find("BackToPuzzleSelect"));
        game.Click("BackToCGSelect");
        Assert.Equal("SelectCGScene", Player.SceneName);
    }

    [Fact]
    public void Puzzle_SolvedSavesTheClearUnlocksTheAchievementAndOpensTheCGScreen()
    {
        GameHost game = ToTitle();
        game.Click("PUZZLE");
        game.Click("Puzzle1");
        Assert.Equal(new[] { "Picture1" }, Shown("Picture"));
        game.Frame();
        Assert.Null(Find("Loading"));
        Solve(game);
        Assert.NotNull(Find("CompleteEffect"));
        Assert.Null(Find("Puzzle"));
        Assert.Null(Find("Reset"));
        Assert.Equal("1,0,0,0,0", File.ReadAllText(SaveFile));
        Assert.Contains("achievement_clear_0", SteamUserStats.Stored);
        // The scene holds at 2.9 s and changes by 3.1 s after the solve, around the stayTime_ of 3
        // set in Scenes.
        game.Wait(2.9f);
        Assert.Equal("PuzzleScene", Player.SceneName);
        game.Wait(0.2f);
        Assert.Equal("CGScene", Player.SceneName);
        Assert.Null(Find("BackToCGSelect"));
        game.Click("BackToPuzzleSelect");
        Assert.Equal(new[] { "Puzzle1", "Puzzle2" }, Shown("Puzzle"));

        // 次の起動で読み直しても同じ
        game = ToTitle();
        game.Click("PUZZLE");
        // Launch cleared the in-memory flags, so Puzzle2 staying open proves the clear was read
        // back from the file.
        Assert.Equal(new[] { "Puzzle1", "Puzzle2" }, Shown("Puzzle"));
    }

    [Theory]
    [InlineData(0, 2, 3)]
    [InlineData(1, 3, 3)]
    [InlineData(2, 2, 4)]
    [InlineData(3, 3, 4)]
    [InlineData(4, 4, 3)]
    public void Puzzle_DifficultyGivesRowsAndColumns(int num, int rows, int columns)
    {
        // With all cleared every button is open; Puzzle(num+1) has difficulty num, e.g. num 4 is
        // PUZZLE_4x3.
        GameHost game = ToTitle("1,1,1,1,1");
        game.Click("PUZZLE");
        game.Click("Puzzle" + (num + 1));
        ST_PuzzleDisplay puzzle = Find("Puzzle").GetComponent<ST_PuzzleDisplay>();
        Assert.Equal((rows, columns), (puzzle.Height, puzzle.Width));
    }

    [Fact]
    public void ResetPuzzle_LoadsAFreshPuzzleScreen()
    {
        GameHost game = ToTitle();
        game.Click("PUZZLE");
        game.Click("Puzzle1");
        ST_PuzzleDisplay before = Find("Puzzle").GetComponent<ST_PuzzleDisplay>();
        game.Click("Reset");
        Assert.Equal("PuzzleScene", Player.SceneName);
        // NotSame checks that a new component was built, and IsPuzzleStart that its board has
        // tiles.
        Assert.NotSame(before, Find("Puzzle").GetComponent<ST_PuzzleDisplay>());
        Assert.True(Find("Puzzle").GetComponent<ST_PuzzleDisplay>().IsPuzzleStart());
    }

    private GameHost ToCG()
    {
        GameHost game = ToTitle("1,0,0,0,0");
        game.Click("CG");
        game.Click("CG1");
        return game;
    }

    [Fact]
    public void CGMenu_OpensOnRightClickClosesAndOpensAgain()
    {
        GameHost game = ToCG();
        Assert.Null(Find("Menu"));
        game.Button(1, true);
        game.Button(1, false);
        Assert.NotNull(Find("Menu"));
        game.Click("CloseButton");
        game.Frame();
        Assert.Null(Find("Menu"));
        game.Button(1, true);
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void CGMenu_FrameToggleShowsTheFrameWhileOnAndGameEndQuits()
    {
        GameHost game = ToCG();
        game.Button(1, true);
        game.Click("FrameToggle");
        Assert.NotNull(Find("Frame"));
        game.Click("FrameToggle");
        Assert.Null(Find("Frame"));
        game.Click("GameEndButton");
        Assert.True(game.IsQuit);
    }

    [Fact]
    public void Costume_ButtonShowsThatCostumeAndHidesTheOneWorn()
    {
        GameHost game = ToCG();
        Assert.Equal(new[] { "Costume1" }, Shown("Costume"));
        game.Click("CostumeButton2");
        Assert.Equal(new[] { "Costume2" }, Shown("Costume"));
        game.Click("CostumeButton3");
        Assert.Equal(new[] { "Costume3" }, Shown("Costume"));
    }

    [Fact]
    public void Character_NeckAndArmSwingRightLeftAndBackWhileTheBodyBreathesAndTheHairRocks()
    {
        GameHost game = ToCG();
        Dictionary<string, List<float>> seen = new[] { "Neck", "Arm", "Hair", "Bust" }.ToDictionary(n => n, n => new List<float>());
        // 90 s at 60 frames per second, sampling the z angle of neck, arm and hair and the bust's
        // y scale.
        for (int i = 0; i < 90 * 60; i++)
        {
            game.Frame();
            foreach (string name in new[] { "Neck", "Arm", "Hair" }) seen[name].Add(Euler(name).z);
            seen["Bust"].Add(Find("Bust").transform.localScale.y);
        }
        // 最初は15秒以上止まっている
        Assert.All(seen["Neck"].Take(14 * 60).Concat(seen["Arm"].Take(14 * 60)), z => Assert.Equal(0f, z));
        foreach ((string name, float right, float left) in new[] { ("Neck", -8f, 8f), ("Arm", -15f, 10f) })
        {
            int atRight = seen[name].IndexOf(right);
            // Left is searched only from where right was first seen, enforcing right before left;
            // a missing right gives -1, which Math.Max lifts to 0 so InRange then fails.
            int atLeft = seen[name].IndexOf(left, Math.Max(atRight, 0));
            Assert.InRange(atRight, 0, atLeft - 1);
            // After reaching left the angle must come back to 0 at some later frame.
            Assert.Contains(0f, seen[name].Skip(atLeft));
        }
        // Exact float equality: the hair must reach exactly -5 and 5 and the bust scale exactly 1
        // and 1.01.
        Assert.Equal((-5f, 5f), (seen["Hair"].Min(), seen["Hair"].Max()));
        Assert.Equal((1f, 1.01f), (seen["Bust"].Min(), seen["Bust"].Max()));
    }

    [Fact]
    public void Body_TurnsOneWayOnTheLeftHalfAndTheOtherOnTheRight_AndLikewiseAboveAndBelowTheMiddle()
    {
        GameHost game = ToCG();
        GameHost.RECT window = game.Window();
        // Points are given from the window's rectangle: 100 px in from each side at height 540,
        // then 100 px from top and bottom at x 960.
        game.Mouse(window.left + 100, window.top + 540);
        Vector3 left = Euler("Body");
        game.Mouse(window.right - 100, window.top + 540);
        Vector3 right = Euler("Body");
        Assert.True(left.y > 0f && right.y < 0f, $"{left} {right}");
        Assert.True(left.z < 0f && right.z > 0f, $"{left} {right}");
        game.Mouse(window.left + 960, window.top + 100);
        Vector3 top = Euler("Body");
        game.Mouse(window.left + 960, window.bottom - 100);
        Vector3 bottom = Euler("Body");
        Assert.True(top.x < 0f && bottom.x > 0f, $"{top} {bottom}");
    }

    /// <summary>
    /// Takes the hex after the name plus " 0x"; for style the first hit is the plain style, which
    /// the text prints before exstyle.
    /// </summary>
    private static uint Hex(string screen, string name) => Convert.ToUInt32(Regex.Match(screen, name + @" 0x(\w+)").Groups[1].Value, 16);

    [Fact]
    public void Window_CGSceneTakesTheCaptionAwayAndMakesTheBackgroundColourSeeThrough()
    {
        GameHost game = ToTitle("1,0,0,0,0");
        uint style = Hex(game.Screen(), "style");
        game.Click("CG");
        game.Click("CG1");
        string screen = game.Screen();
        // XOR expects exactly the caption bits to flip from the title screen and the rest of the
        // style to stay.
        Assert.Equal(style ^ 0x00C00000, Hex(screen, "style"));
        Assert.Equal(0x00080000u, Hex(screen, "exstyle"));
        Assert.Contains("colour key 0x272727, alpha 0, flags 1", screen);
    }

    [Fact]
    public void Window_DragsWithTheCursorWhileTheLeftButtonIsHeld()
    {
        GameHost game = ToCG();
        GameHost.RECT start = game.Window();
        game.Mouse(start.left + 500, start.top + 500);
        game.Button(0, true);
        game.Mouse(start.left + 620, start.top + 450);
        game.Mouse(start.left + 600, start.top + 430);
        game.Button(0, false);
        game.Mouse(start.left + 900, start.top + 900);
        GameHost.RECT end = game.Window();
        // Held from (500, 500) to (600, 430), the window moves 100 right and 70 up; the move after
        // release has no effect and the width is kept.
        Assert.Equal((start.left + 100, start.top - 70, start.right - start.left), (end.left, end.top, end.right - end.left));
    }
}
