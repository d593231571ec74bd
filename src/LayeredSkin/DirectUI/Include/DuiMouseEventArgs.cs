/*
 * Extends MouseEventArgs with a settable Handled flag and the DuiBaseControl recorded as the
 * event's source. Neither is set by the constructor.
 */
using System.Windows.Forms;

namespace LayeredSkin.DirectUI
{
    public class DuiMouseEventArgs : MouseEventArgs
    {
        private bool handled;
        private DuiBaseControl originalSource;

        /// <summary>
        /// Passes all five values to MouseEventArgs unchanged. Handled and OriginalSource stay
        /// false and null until assigned through their setters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DuiMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }

public bool Handled {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return handled; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { handled = value; }
        }
public DuiBaseControl OriginalSource {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return originalSource; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { originalSource = value; }
        }
    }
}
