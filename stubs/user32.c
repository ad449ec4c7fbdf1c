/* Windows の user32.dll の代役（stand-in for user32）：このマシンに Windows は無いため、
   スクリプトが使う関数を Windows と同じ形で持ち、ウィンドウ一つとカーソルの位置を覚えておく。
   起動プログラムが使うのは SetCursorPos・GetWindowLong・GetWindowRect と、層の設定を表す変数 layered_*。 */
#include <stdint.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

/* スタイル（GWL_STYLE = -16 は WS_OVERLAPPEDWINDOW | WS_VISIBLE）、位置と大きさ、カーソル */
static uint32_t longs[32] = { [16] = 0x10CF0000 };
static int32_t x, y, cx = 1920, cy = 1080;
static POINT cursor;
uint32_t layered_key, layered_flags;
uint8_t layered_alpha;

void *GetActiveWindow(void) { return (void *)1; }

uint32_t GetWindowLong(void *hwnd, int index) { return longs[-index & 31]; }

int32_t SetWindowLong(void *hwnd, int index, uint32_t value)
{
    uint32_t before = longs[-index & 31];
    longs[-index & 31] = value;
    return (int32_t)before;
}

int SetLayeredWindowAttributes(void *hwnd, uint32_t key, uint8_t alpha, uint32_t flags)
{
    layered_key = key;
    layered_alpha = alpha;
    layered_flags = flags;
    return 1;
}

/* SWP_NOSIZE = 1, SWP_NOMOVE = 2 */
int SetWindowPos(void *hwnd, int after, int nx, int ny, int ncx, int ncy, uint32_t flags)
{
    if (!(flags & 2)) { x = nx; y = ny; }
    if (!(flags & 1)) { cx = ncx; cy = ncy; }
    return 1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    *rect = (RECT){ x, y, x + cx, y + cy };
    return 1;
}

int GetCursorPos(POINT *point)
{
    *point = cursor;
    return 1;
}

int SetCursorPos(int nx, int ny)
{
    cursor = (POINT){ nx, ny };
    return 1;
}
