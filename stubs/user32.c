/* Stand-in for Windows' user32.dll (FindWindow, FindWindowEx, SendMessage), built into
   bin/libuser32.so, where Mono looks for "user32.dll". There are no windows here: nothing is
   found and nothing is clicked. */
#include <stdint.h>

intptr_t FindWindow(const void *className, const void *windowName) { return 0; }
int FindWindowEx(int parent, int childAfter, const void *className, const void *windowName) { return 0; }
int SendMessage(int hWnd, unsigned int msg, int wParam, int lParam) { return 0; }
