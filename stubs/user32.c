/*
 * Stand-in for the one User32.dll function that DockingWindows calls, for Mono on X11, where
 * Mono's own SendMessage does nothing. DockingWindows.dll.config maps User32.dll to this library.
 *
 * SendMessage(hWnd, WM_LBUTTONDOWN, MK_LBUTTON, y << 16 | x) delivers a left-button press at
 * (x, y) to the window as an X ButtonPress event; under Mono a control's Handle is its X window,
 * so the control receives it as WM_LBUTTONDOWN. Other messages are not sent by the library.
 */
#include <stdint.h>
#include <X11/Xlib.h>

#define WM_LBUTTONDOWN 0x0201

void SendMessage(void *hWnd, int wMsg, int wParam, intptr_t lParam)
{
	Display *display;
	Window window = (Window)(uintptr_t)hWnd;
	Window child;
	XEvent event = { 0 };

	if (wMsg != WM_LBUTTONDOWN)
		return;
	display = XOpenDisplay(NULL);
	if (display == NULL)
		return;
	event.xbutton.type = ButtonPress;
	event.xbutton.display = display;
	event.xbutton.window = window;
	event.xbutton.root = DefaultRootWindow(display);
	event.xbutton.time = CurrentTime;
	event.xbutton.x = (short)(lParam & 0xFFFF);
	event.xbutton.y = (short)((lParam >> 16) & 0xFFFF);
	XTranslateCoordinates(display, window, event.xbutton.root, event.xbutton.x, event.xbutton.y,
		&event.xbutton.x_root, &event.xbutton.y_root, &child);
	event.xbutton.button = Button1;
	event.xbutton.same_screen = True;
	XSendEvent(display, window, True, ButtonPressMask, &event);
	XCloseDisplay(display);
	(void)wParam;
}
