/*
 * Stand-in for Windows' user32.dll under Mono on Linux (built by the EnvAssist project into
 * bin/libuser32.so; Mono looks for libuser32.so beside the exe for [DllImport("user32.dll")]).
 * It exports the user32 functions that EnvAssist's code calls on its path:
 *   SetForegroundWindow (FrmMain's Load): Mono's WinForms keeps its own window handles, so
 *   there is no native window to raise; like user32 it reports success for a window handle
 *   and failure for none. The window itself is shown and activated by WinForms.
 */
int SetForegroundWindow(void *hWnd)
{
    return hWnd != 0;
}
