/*
 * win32stub.c: a plain stand-in for the Windows API (user32, gdi32, kernel32),
 * which these Linux machines lack. Zalteno.Controls calls those DLLs directly
 * through Zalteno.Controls.Win32.NativeMethods; when the library runs under
 * Mono, Zalteno.Controls.dll.config maps them to libwin32stub.so, built from
 * this file. It exports exactly the entry points that NativeMethods declares.
 *
 * - PtInRect, OffsetRect and MulDiv are computed.
 * - SetPixel sets the pixel on the Graphics that Graphics.GetHdc handed out:
 *   under Mono that HDC is libgdiplus's GpGraphics, locked while handed out.
 * - A memory DC (CreateCompatibleDC) is a libgdiplus Graphics over a bitmap,
 *   so Graphics.FromHdc accepts it and draws into the selected bitmap.
 * - Every call that asks about or acts on a native window, menu, scroll bar,
 *   region or window DC answers plainly (0 or FALSE, structs left as they
 *   were): Mono's windows are not reachable from native code.
 *
 * libgdiplus answers only after System.Drawing has started it.
 */
#include <limits.h>
#include <malloc.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef void *HANDLE;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

/* libgdiplus (GDI+ flat API); 0 is Ok */
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipDisposeImage(void *image);
int GdipGetDC(void *graphics, HANDLE *hdc);
int GdipReleaseDC(void *graphics, HANDLE hdc);
int GdipCreateSolidFill(unsigned int argb, void **brush);
int GdipFillRectangleI(void *graphics, void *brush, int x, int y, int width, int height);
int GdipDeleteBrush(void *brush);

#define PixelFormat32bppARGB 0x0026200A

/* ---- user32: windows, menus, scroll bars, window DCs: plain answers ---- */

intptr_t SendMessage(HANDLE hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
BOOL PostMessage(HANDLE hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
BOOL SetWindowPos(HANDLE hWnd, HANDLE after, int x, int y, int cx, int cy, unsigned int flags) { return 0; }
BOOL ShowWindow(HANDLE hWnd, int cmdShow) { return 0; }
BOOL RedrawWindow(HANDLE hWnd, RECT *update, HANDLE hrgn, unsigned int flags) { return 0; }
HANDLE GetDesktopWindow(void) { return 0; }
int SetWindowLong(HANDLE hWnd, int index, int value) { return 0; }
int GetWindowLong(HANDLE hWnd, int index) { return 0; }
HANDLE GetSystemMenu(HANDLE hWnd, BOOL revert) { return 0; }
BOOL TrackPopupMenuEx(HANDLE hMenu, unsigned int flags, int x, int y, HANDLE hWnd, void *tpm) { return 0; }
HANDLE GetDC(HANDLE hWnd) { return 0; }
HANDLE GetDCEx(HANDLE hWnd, HANDLE hrgnClip, int flags) { return 0; }
HANDLE GetWindowDC(HANDLE hWnd) { return 0; }
int ReleaseDC(HANDLE hWnd, HANDLE hdc) { return 0; }
BOOL GetScrollBarInfo(HANDLE hWnd, unsigned int idObject, void *psbi) { return 0; }
BOOL GetScrollInfo(HANDLE hWnd, int bar, void *lpsi) { return 0; }
BOOL GetCursorPos(POINT *pt) { return 0; }
HANDLE GetParent(HANDLE hWnd) { return 0; }
BOOL ScreenToClient(HANDLE hWnd, POINT *pt) { return 0; }
BOOL IsWindowVisible(HANDLE hWnd) { return 0; }
BOOL IsZoomed(HANDLE hWnd) { return 0; }
BOOL GetWindowRect(HANDLE hWnd, RECT *rc) { return 0; }
BOOL DrawIconEx(HANDLE hdc, int x, int y, HANDLE hIcon, int cx, int cy, int step, HANDLE hbr, int flags) { return 0; }
int GetClassLong(HANDLE hWnd, int index) { return 0; }
intptr_t GetClassLongPtr(HANDLE hWnd, int index) { return 0; }
HANDLE BeginPaint(HANDLE hWnd, void *ps) { return 0; }
BOOL EndPaint(HANDLE hWnd, void *ps) { return 0; }
BOOL ValidateRect(HANDLE hWnd, RECT *rc) { return 0; }
int SetWindowRgn(HANDLE hWnd, HANDLE hrgn, BOOL redraw) { return 0; }

/* ---- user32: rectangle arithmetic, computed ---- */

BOOL OffsetRect(RECT *rc, int dx, int dy)
{
    if (!rc)
        return 0;
    rc->left += dx;
    rc->right += dx;
    rc->top += dy;
    rc->bottom += dy;
    return 1;
}

BOOL PtInRect(const RECT *rc, POINT pt)
{
    return rc && pt.x >= rc->left && pt.x < rc->right && pt.y >= rc->top && pt.y < rc->bottom;
}

/* ---- kernel32 ---- */

/* a * b / c in 64 bits, rounded half away from zero; -1 on c == 0 or overflow */
int MulDiv(int a, int b, int c)
{
    long long p = (long long)a * b;
    if (c == 0)
        return -1;
    if (c < 0) {
        p = -p;
        c = -c;
    }
    p = p >= 0 ? (p + c / 2) / c : (p - c / 2) / c;
    return p > INT_MAX || p < -INT_MAX ? -1 : (int)p;
}

/* ---- gdi32: window DCs and regions, plain answers ---- */

BOOL BitBlt(HANDLE dst, int x, int y, int w, int h, HANDLE src, int xSrc, int ySrc, int rop) { return 0; }
int ExcludeClipRect(HANDLE hdc, int left, int top, int right, int bottom) { return 0; }
HANDLE CreateRectRgn(int left, int top, int right, int bottom) { return 0; }
int CombineRgn(HANDLE dst, HANDLE src1, HANDLE src2, int mode) { return 0; }

/* ---- gdi32: SetPixel on the GpGraphics that Graphics.GetHdc handed out ---- */

int SetPixel(HANDLE hdc, int x, int y, int color)
{
    void *g = hdc, *brush;
    /* COLORREF 0x00BBGGRR -> ARGB 0xFFRRGGBB */
    unsigned int argb = 0xFF000000u | (color & 0xFF) << 16 | (color & 0xFF00) | (color >> 16 & 0xFF);
    int locked = GdipReleaseDC(g, hdc) == 0;
    int ok = GdipCreateSolidFill(argb, &brush) == 0;
    if (ok) {
        ok = GdipFillRectangleI(g, brush, x, y, 1, 1) == 0;
        GdipDeleteBrush(brush);
    }
    if (locked)
        GdipGetDC(g, &hdc);
    return ok ? color : -1;
}

/* ---- gdi32: memory DCs and bitmaps ----
 * A memory DC is a GpGraphics; it starts over a shared 1x1 stock bitmap, as on
 * Windows. SelectObject makes a Graphics over the new bitmap and exchanges its
 * contents with the DC's (both are GpGraphics, same size), so the HDC stays the
 * same and draws into the selected bitmap. A bitmap is a GpBitmap. */

struct object {
    HANDLE handle;      /* the DC's GpGraphics, or the GpBitmap */
    int is_dc;
    HANDLE selected;    /* a DC's selected bitmap */
    struct object *next;
};

static struct object *objects;
static HANDLE stock_bitmap;

static struct object *add(HANDLE handle, int is_dc, HANDLE selected)
{
    struct object *o = malloc(sizeof *o);
    o->handle = handle;
    o->is_dc = is_dc;
    o->selected = selected;
    o->next = objects;
    objects = o;
    return o;
}

static struct object **find(HANDLE handle, int is_dc)
{
    struct object **o = &objects;
    while (*o && ((*o)->handle != handle || (*o)->is_dc != is_dc))
        o = &(*o)->next;
    return o;
}

static void drop(struct object **o)
{
    struct object *dead = *o;
    *o = dead->next;
    free(dead);
}

HANDLE CreateCompatibleBitmap(HANDLE hdc, int cx, int cy)
{
    void *bitmap;
    if (cx < 1 || cy < 1)
        cx = cy = 1;
    if (GdipCreateBitmapFromScan0(cx, cy, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
        return 0;
    add(bitmap, 0, 0);
    return bitmap;
}

HANDLE CreateCompatibleDC(HANDLE hdc)
{
    void *g;
    if (!stock_bitmap)
        stock_bitmap = CreateCompatibleBitmap(0, 1, 1);
    if (!stock_bitmap || GdipGetImageGraphicsContext(stock_bitmap, &g) != 0)
        return 0;
    add(g, 1, stock_bitmap);
    return g;
}

HANDLE SelectObject(HANDLE hdc, HANDLE h)
{
    struct object *dc = *find(hdc, 1);
    HANDLE old;
    void *g, *swap;
    size_t size;
    if (!dc || !*find(h, 0) || GdipGetImageGraphicsContext(h, &g) != 0)
        return 0;
    size = malloc_usable_size(g);
    swap = malloc(size);
    memcpy(swap, hdc, size);
    memcpy(hdc, g, size);
    memcpy(g, swap, size);
    free(swap);
    GdipDeleteGraphics(g);
    old = dc->selected;
    dc->selected = h;
    return old;
}

BOOL DeleteObject(HANDLE h)
{
    struct object **o = find(h, 0);
    if (!*o || h == stock_bitmap)
        return 0;
    GdipDisposeImage(h);
    drop(o);
    return 1;
}

BOOL DeleteDC(HANDLE hdc)
{
    struct object **o = find(hdc, 1);
    if (!*o)
        return 0;
    GdipDeleteGraphics(hdc);
    drop(o);
    return 1;
}
