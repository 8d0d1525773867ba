/*
 * GeometryToString writes a window's normal bounds and a Normal or Maximized state as five
 * invariant-culture fields. GeometryFromString parses that text back, rejects anything malformed,
 * and applies it to the form. It keeps the saved position only when the position overlaps some
 * screen.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Gurock.SmartInspect;

namespace SynchPST
{
    /// <summary>
    /// Saves a window's position, size and state as text ("Left|Top|Width|Height|State") and
    /// restores them from it.
    /// </summary>
    public static class clsFormTools
    {
        private const char cchrSeparator = '|';

        /// <summary>
        /// The window's normal bounds and whether it is maximized, for example
        /// "100|50|800|600|Normal". A minimized window is saved as normal.
        /// </summary>
        public static string GeometryToString(Form frm)
        {
            // A maximized or minimized window reports its normal bounds through RestoreBounds, so
            // the saved size is the one the window returns to.
            Rectangle myBounds = (frm.WindowState == FormWindowState.Normal) ? frm.Bounds : frm.RestoreBounds;
            FormWindowState myState = (frm.WindowState == FormWindowState.Maximized) ? FormWindowState.Maximized : FormWindowState.Normal;
            return string.Join(cchrSeparator.ToString(), new string[]
            {
                myBounds.Left.ToString(CultureInfo.InvariantCulture),
                myBounds.Top.ToString(CultureInfo.InvariantCulture),
                myBounds.Width.ToString(CultureInfo.InvariantCulture),
                myBounds.Height.ToString(CultureInfo.InvariantCulture),
                myState.ToString()
            });
        }

        /// <summary>
        /// Restores what GeometryToString saved. An empty or malformed text leaves the window as
        /// it is; a position on no screen keeps the window's position and takes only the size.
        /// </summary>
        public static void GeometryFromString(string geometry, Form frm)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsFormTools.GeometryFromString");
            try
            {
                if (string.IsNullOrEmpty(geometry))
                {
                    return;
                }
                string[] strParts = geometry.Split(cchrSeparator);
                int intLeft, intTop, intWidth, intHeight;
                FormWindowState myState;
                // Needs five parts, four integers with a positive size, and a named or numeric
                // state. "0|0|0|800|Normal" fails on its width of 0, and "1|2|3|4|9" passes
                // TryParse but fails IsDefined.
                if (strParts.Length != 5
                    || !int.TryParse(strParts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out intLeft)
                    || !int.TryParse(strParts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out intTop)
                    || !int.TryParse(strParts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out intWidth)
                    || !int.TryParse(strParts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out intHeight)
                    || intWidth <= 0 || intHeight <= 0
                    || !Enum.TryParse(strParts[4], out myState)
                    || !Enum.IsDefined(typeof(FormWindowState), myState))
                {
                    SiAuto.Main.LogDebug(string.Format("Window geometry '{0}' ignored", geometry));
                    return;
                }

                Rectangle myBounds = new Rectangle(intLeft, intTop, intWidth, intHeight);
                bool bolOnScreen = false;
                // Any overlap with a working area counts, so a window that is only partly on
                // screen keeps its saved position.
                foreach (Screen myScreen in Screen.AllScreens)
                {
                    if (myScreen.WorkingArea.IntersectsWith(myBounds))
                    {
                        bolOnScreen = true;
                        break;
                    }
                }

                // Set to Normal first so the bounds below land on the normal window; maximizing
                // afterwards keeps them as its restore bounds.
                frm.WindowState = FormWindowState.Normal;
                if (bolOnScreen)
                {
                    // Manual stops the form from placing itself anew when it is first shown.
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.Bounds = myBounds;
                }
                else
                {
                    // Off every screen, only the size is taken, and the form's own start position
                    // places it.
                    frm.Size = myBounds.Size;
                }
                // A minimized state is written as Normal by GeometryToString, and any state other
                // than Maximized is restored as normal here.
                if (myState == FormWindowState.Maximized)
                {
                    frm.WindowState = FormWindowState.Maximized;
                }
            }
            finally
            {
                // Runs on the early returns too, so each enter is matched by a leave in the log.
                SiAuto.Main.LeaveMethod(Level.Debug, "clsFormTools.GeometryFromString");
            }
        }
    }
}
