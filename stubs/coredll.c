/*
 * Stand-in for the device's coredll.dll, built as libcoredll.so: SendMessage, LocalAlloc and
 * LocalFree, as RichInkControl and GuiInterop.WindowsAPIs call them.
 *
 * There is no window manager here: a window that wants messages registers its procedure with
 * SetWindowProc, and SendMessage calls the procedure of the window it names.
 */
#include <stdint.h>
#include <stdlib.h>

#define LMEM_ZEROINIT 0x0040

typedef intptr_t (*WindowProc)(void *hWnd, unsigned int msg, uintptr_t wParam, uintptr_t lParam);

struct window
{
    void *hWnd;
    WindowProc proc;
    struct window *next;
};

static struct window *windows;

/* Sets the procedure of hWnd; a NULL procedure forgets the window. */
void SetWindowProc(void *hWnd, WindowProc proc)
{
    struct window **w = &windows;
    while (*w != NULL && (*w)->hWnd != hWnd)
        w = &(*w)->next;
    if (*w != NULL)
    {
        struct window *gone = *w;
        *w = gone->next;
        free(gone);
    }
    if (proc != NULL)
    {
        struct window *added = malloc(sizeof(struct window));
        added->hWnd = hWnd;
        added->proc = proc;
        added->next = windows;
        windows = added;
    }
}

/* A message to a window that has no procedure is answered with 0, as for an unknown window. */
intptr_t SendMessage(void *hWnd, unsigned int msg, uintptr_t wParam, uintptr_t lParam)
{
    struct window *w;
    for (w = windows; w != NULL; w = w->next)
        if (w->hWnd == hWnd)
            return w->proc(hWnd, msg, wParam, lParam);
    return 0;
}

void *LocalAlloc(unsigned int flags, unsigned int bytes)
{
    return (flags & LMEM_ZEROINIT) ? calloc(1, bytes) : malloc(bytes);
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}
