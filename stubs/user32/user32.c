/* Stand-in for the Windows user32.dll functions the add-in calls (SetForegroundWindow, SetFocus, keybd_event); under Mono they do nothing. */
#include <stdint.h>

intptr_t SetForegroundWindow(intptr_t hwnd)
{
    return 1;
}

intptr_t SetFocus(intptr_t hwnd)
{
    return 0;
}

intptr_t keybd_event(uint8_t vk, uint8_t scan, int32_t flags, int32_t extraInfo)
{
    return 0;
}
