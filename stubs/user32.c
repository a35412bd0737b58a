/*
 * Stand-in for the one user32.dll call of ListViewTweaker, SendMessage, as a plain model of the
 * window system: it keeps each window's extended list-view style and answers the list-view
 * messages that ListViewTweaker sends.
 */
#include <stdint.h>
#include <string.h>

#define LVM_FIRST 0x1000
#define LVM_SETITEM (LVM_FIRST + 6)
#define LVM_SETEXTENDEDLISTVIEWSTYLE (LVM_FIRST + 54)
#define LVM_GETEXTENDEDLISTVIEWSTYLE (LVM_FIRST + 55)
#define LVIF_IMAGE 2
#define MAX_WINDOWS 64

/* The leading fields of LVITEM, as ListViewTweaker lays them out. */
typedef struct {
    uint32_t mask;
    int32_t iItem;
    int32_t iSubItem;
    uint32_t state;
    uint32_t stateMask;
    char *pszText;
    int32_t cchTextMax;
    int32_t iImage;
} LVITEM;

static struct { intptr_t hwnd; intptr_t exStyle; } windows[MAX_WINDOWS];

static int window(intptr_t hwnd)
{
    int i;
    for (i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].hwnd == hwnd) return i;
    for (i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].hwnd == 0) { windows[i].hwnd = hwnd; return i; }
    memset(&windows[0], 0, sizeof windows[0]);
    windows[0].hwnd = hwnd;
    return 0;
}

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    int w;
    if (hwnd == 0) return 0;
    w = window(hwnd);
    switch (msg) {
    case LVM_GETEXTENDEDLISTVIEWSTYLE:
        return windows[w].exStyle;
    case LVM_SETEXTENDEDLISTVIEWSTYLE: {
        intptr_t old = windows[w].exStyle;
        intptr_t mask = wParam ? wParam : ~(intptr_t)0;
        windows[w].exStyle = (old & ~mask) | (lParam & mask);
        return old;
    }
    case LVM_SETITEM:
        return lParam != 0 && (((LVITEM *)lParam)->mask & LVIF_IMAGE);
    default:
        return 0;
    }
}
