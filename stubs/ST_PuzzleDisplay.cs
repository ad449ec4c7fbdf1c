// アセットストアのスライドパズルの代役（stand-in）：配布元は無いため、PuzzleController が呼ぶものだけを書いた。
// Start で Width x Height のマスに一つ空きのあるパズルを作り、正しいスライドだけで混ぜる（必ず解ける）。
// 左クリックした画面の位置でマスを選び（画面全体がパズル）、空きの隣なら空きへ滑らせる。
using UnityEngine;

public class ST_PuzzleDisplay : MonoBehaviour
{
    public int Height = 3;
    public int Width = 3;
    public bool Complete;
    // 行ごとに並べたマスの札。0 が空き、正しい位置の札は 行 * Width + 列 + 1
    public int[] Tiles { get; private set; }

    private int gap_;

    public bool IsPuzzleStart() => Tiles != null;

    void Start()
    {
        int[] tiles = new int[Width * Height];
        for (int i = 0; i < tiles.Length - 1; i++) tiles[i] = i + 1;
        gap_ = tiles.Length - 1;
        Tiles = tiles;
        while (IsSolved())
        {
            for (int n = 0; n < tiles.Length * 20; n++)
            {
                Slide(gap_ + (int)Random.Range(0f, 4f) switch { 0 => 1, 1 => -1, 2 => Width, _ => -Width });
            }
        }
    }

    void Update()
    {
        if (Complete || !Input.GetMouseButtonDown(0)) return;
        int col = (int)(Input.mousePosition.x * Width / Screen.width);
        // 画面の y は下から上へ、行は上から下へ数える
        int row = (int)((Screen.height - Input.mousePosition.y) * Height / Screen.height);
        if (col < 0 || col >= Width || row < 0 || row >= Height) return;
        Slide(row * Width + col);
        Complete = IsSolved();
    }

    // 空きの隣の札を空きへ動かす。隣でなければ何もしない
    private void Slide(int cell)
    {
        if (cell < 0 || cell >= Tiles.Length) return;
        bool sameRow = cell / Width == gap_ / Width && System.Math.Abs(cell - gap_) == 1;
        if (!sameRow && System.Math.Abs(cell - gap_) != Width) return;
        Tiles[gap_] = Tiles[cell];
        Tiles[cell] = 0;
        gap_ = cell;
    }

    private bool IsSolved()
    {
        for (int i = 0; i < Tiles.Length - 1; i++)
        {
            if (Tiles[i] != i + 1) return false;
        }
        return true;
    }
}
