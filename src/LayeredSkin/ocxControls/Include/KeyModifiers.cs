/*
 * Bit flags that combine with the OR operator; for example, Control | Shift is 0x06. None is 0 and
 * is the default.
 */
using System;

namespace LayeredSkin.Controls
{
    [Flags]
    public enum KeyModifiers
    {
        None = 0x00,
        Alt = 0x01,
        Control = 0x02,
        Shift = 0x04,
        WindowsKey = 0x08
    }
}
