/*
 * Wraps Revit's interactive point and box picks so callers pass only the options they need and get
 * null back when the user cancels. The shared static flag GsUIClicking changes how cancellation is
 * handled: while it is true, a cancelled pick starts again instead of returning. Whatever sets the
 * flag must clear it, because cancelling cannot end a pick while the flag stays true.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;

namespace PrivoNia
{
    static class GsPickObjects
    {
        /// <summary>
        /// Read on every cancellation inside the pick loops, so a change takes effect at the next
        /// cancel.
        /// </summary>
        static bool m_bGsUIClicking = false;
        public static bool GsUIClicking
        {
            get { return m_bGsUIClicking; }
            set { m_bGsUIClicking = value; }
        }
        /// <summary>
        ///  打断式选择一个点
        /// </summary>
        internal static XYZ PickPoint(Selection selection)
        {
            return PickPoint(selection, ObjectSnapTypes.None, null);
        }
        internal static XYZ PickPoint(Selection selection, string statusPrompt)
        {
            return PickPoint(selection, ObjectSnapTypes.None, statusPrompt);
        }
        internal static XYZ PickPoint(Selection selection, ObjectSnapTypes snapSettings)
        {
            return PickPoint(selection, snapSettings, null);
        }
        internal static XYZ PickPoint(Selection selection, ObjectSnapTypes snapSettings, string statusPrompt)
        {
            XYZ result = null;
            while (true)
            {
                try
                {
                    // ObjectSnapTypes.None and a null prompt both mean "not given", and the
                    // matching Selection.PickPoint overload is chosen from them. For example,
                    // snapSettings of Endpoints with a null prompt calls PickPoint(snapSettings).
                    if (statusPrompt == null && snapSettings == ObjectSnapTypes.None)
                    {
                        result = selection.PickPoint();
                    }
                    else if (statusPrompt != null && snapSettings == ObjectSnapTypes.None)
                    {
                        result = selection.PickPoint(statusPrompt);
                    }
                    else if (statusPrompt == null && snapSettings != ObjectSnapTypes.None)
                    {
                        result = selection.PickPoint(snapSettings);
                    }
                    else
                    {
                        result = selection.PickPoint(snapSettings, statusPrompt);
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // On a cancellation, such as the user pressing Escape, the pick repeats while
                    // GsUIClicking is set and otherwise null is returned.
                    if (m_bGsUIClicking)
                    {
                        continue;
                    }
                    return null;
                }
                catch (Exception)
                {

                }
                // Any other exception is swallowed and leaves result null, so callers see the same
                // null as they would on a cancel.
                break;
            }
            return result;
        }

        internal static PickedBox PickBox(Selection selection, PickBoxStyle style)
        {
            return PickBox(selection, style, null);
        }
        internal static PickedBox PickBox(Selection selection, PickBoxStyle style, string statusPrompt)
        {
            PickedBox result = null;
            while (true)
            {
                try
                {
                    // Follows the same pattern as PickPoint, but only cancellation is caught here,
                    // so any other exception propagates to the caller.
                    if (statusPrompt == null)
                    {
                        result = selection.PickBox(style);
                    }
                    else
                    {
                        result = selection.PickBox(style, statusPrompt);
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    if (m_bGsUIClicking)
                    {
                        continue;
                    }
                    return null;
                }
                break;
            }
            return result;
        }
    }
}
