/*
 * Stand-in for the device's inkx.dll, built as libinkx.so. InitInkX makes the InkX window class
 * available; GuiInterop.WindowHost asks InkXInitialized before it makes an InkX window, as
 * creating a window of an unregistered class fails on the device.
 */
static int initialized;

void InitInkX(void)
{
    initialized = 1;
}

int InkXInitialized(void)
{
    return initialized;
}
