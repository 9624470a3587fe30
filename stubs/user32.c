/* Plain stand-in for the two Windows user32 calls of s_WinApi_Window, built as user32.dll beside
   the program so that the calls return on this machine. There is no window: FindWindow finds none
   and SetWindowPos moves nothing. */
void *FindWindow(const char *className, const char *windowName) { return 0; }
int SetWindowPos(void *hwnd, int insertAfter, int x, int y, int cx, int cy, int flags) { return 1; }
