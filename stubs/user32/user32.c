/*
 * Stand-in for user32.dll under Mono on Linux, which has none: the three calls Input makes,
 * answered from the X server. Built into libuser32.so beside the game's exe, where Mono finds it
 * for "user32.dll".
 *  - GetKeyState: 0x8000 while the key with that System.Windows.Forms.Keys code is held
 *    (XQueryKeymap), 0 for keys it does not map.
 *  - GetForegroundWindow: the window with the input focus or, when the focus is PointerRoot
 *    (Xvfb with no window manager), the top-level window under the pointer.
 *  - GetWindowThreadProcessId: that window's process, from the X-Resource extension.
 * Input asks for every key each frame, so the X answers are kept for a few milliseconds.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XRes.h>
#include <time.h>

#define CACHE_SECONDS 0.005

static Display *display;
static char keymap[32];
static double keymapTime = -1;
static Window foreground;
static double foregroundTime = -1;
static Window processWindow;
static int processIdOfWindow;
static double processTime = -1;

static double Now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static Display *GetDisplay(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

/* The keys the game reads: letters, Enter, Escape, Space, the arrows and right Shift. */
static KeySym KeysToKeySym(int key)
{
    if (key >= 'A' && key <= 'Z') return XK_a + (key - 'A');
    switch (key)
    {
        case 0x0D: return XK_Return;
        case 0x1B: return XK_Escape;
        case 0x20: return XK_space;
        case 0x25: return XK_Left;
        case 0x26: return XK_Up;
        case 0x27: return XK_Right;
        case 0x28: return XK_Down;
        case 0xA1: return XK_Shift_R;
    }
    return NoSymbol;
}

short GetKeyState(int keyCode)
{
    Display *d = GetDisplay();
    KeySym keySym = KeysToKeySym(keyCode);
    if (!d || keySym == NoSymbol)
        return 0;

    double now = Now();
    if (now - keymapTime > CACHE_SECONDS)
    {
        XQueryKeymap(d, keymap);
        keymapTime = now;
    }

    KeyCode code = XKeysymToKeycode(d, keySym);
    if (code == 0)
        return 0;
    return (keymap[code / 8] & (1 << (code % 8))) ? (short)0x8000 : 0;
}

void *GetForegroundWindow(void)
{
    Display *d = GetDisplay();
    if (!d)
        return 0;

    double now = Now();
    if (now - foregroundTime > CACHE_SECONDS)
    {
        int revert;
        XGetInputFocus(d, &foreground, &revert);
        if (foreground == PointerRoot || foreground == None)
        {
            Window root, child;
            int rootX, rootY, x, y;
            unsigned int mask;
            XQueryPointer(d, DefaultRootWindow(d), &root, &child, &rootX, &rootY, &x, &y, &mask);
            foreground = child;
        }
        foregroundTime = now;
    }
    return (void *)foreground;
}

int GetWindowThreadProcessId(void *window, int *processId)
{
    Display *d = GetDisplay();
    *processId = 0;
    if (!d || !window)
        return 0;

    double now = Now();
    if ((Window)window == processWindow && now - processTime <= CACHE_SECONDS)
    {
        *processId = processIdOfWindow;
        return *processId;
    }

    XResClientIdSpec spec;
    spec.client = (XID)window;
    spec.mask = XRES_CLIENT_ID_PID_MASK;
    long count = 0;
    XResClientIdValue *values = NULL;
    if (XResQueryClientIds(d, 1, &spec, &count, &values) == Success)
    {
        for (long i = 0; i < count; i++)
        {
            pid_t pid = XResGetClientPid(&values[i]);
            if (pid > 0)
                *processId = pid;
        }
        XResClientIdsDestroy(count, values);
    }
    processWindow = (Window)window;
    processIdOfWindow = *processId;
    processTime = now;
    return *processId;
}
