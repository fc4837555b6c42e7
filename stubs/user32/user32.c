/* Stand-in for user32.dll's GetKeyState under Mono, built as libuser32.so beside the program:
   reads whether a key is down from the X server (XQueryKeymap). Only VK_SHIFT is called. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define VK_SHIFT 0x10

/* Whether the key of the keysym is down in the keymap */
static int down(Display *d, const char *keys, KeySym sym) {
	KeyCode k = XKeysymToKeycode(d, sym);
	return k != 0 && (keys[k / 8] >> (k % 8)) & 1;
}

/* Bit 0x8000 of the result is set while the key is down */
short GetKeyState(int nVirtKey) {
	static Display *d;
	char keys[32];
	if (nVirtKey != VK_SHIFT)
		return 0;
	if (d == NULL && (d = XOpenDisplay(NULL)) == NULL)
		return 0;
	XQueryKeymap(d, keys);
	return down(d, keys, XK_Shift_L) || down(d, keys, XK_Shift_R) ? (short)0x8000 : 0;
}
