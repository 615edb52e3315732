// Host-window services of the Shared module: the explorer list of open windows (UIOperations), the UI
// customisation of a window (CGuiApi) and the window initialisation of a module (CWEIManager).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// Keeps the host's explorer list of the open module windows (caption per window) and brings up a
    /// window that is already open.
    /// </summary>
    public class UIOperations
    {
        #region Declarations

        /// <summary>Operations on the explorer view.</summary>
        public enum ExpViewOprTypes { Refresh = 1 }

        private static readonly Dictionary<Form, string> oItems = new Dictionary<Form, string>();

        /// <summary>Raised when an explorer item is added, renamed, opened or removed, or a refresh is asked for.</summary>
        public static event EventHandler ExplorerChanged;

        /// <summary>The open windows of the explorer with their captions.</summary>
        public static IReadOnlyDictionary<Form, string> Items { get { return oItems; } }

        #endregion

        #region Explorer items

        /// <summary>
        /// Adds oForm to the explorer under sCaption before it is shown. It leaves the list when it closes.
        /// rbLoaded is true when the window was added.
        /// </summary>
        public static int Load(string sCaption, Form oForm, ref bool rbLoaded)
        {
            rbLoaded = false;
            if (oForm == null || oForm.IsDisposed) return -1;
            if (!oItems.ContainsKey(oForm))
                oForm.FormClosed += (s, e) => Close(null, (Form)s);
            oItems[oForm] = sCaption ?? oForm.Text;
            rbLoaded = true;
            OnChanged();
            return 1;
        }

        /// <summary>Makes oForm the open item of the explorer under sCaption (adds it when missing).</summary>
        public static int Open(string sCaption, Form oForm)
        {
            bool bLoaded = false;
            if (oForm == null) return -1;
            if (!oItems.ContainsKey(oForm)) return Load(sCaption, oForm, ref bLoaded);
            oItems[oForm] = sCaption ?? oForm.Text;
            OnChanged();
            return 1;
        }

        /// <summary>Gives the explorer item of oForm the caption sCaption (the old one is in oForm.Tag).</summary>
        public static int Rename(string sCaption, Form oForm)
        {
            if (oForm == null) return -1;
            Form oKey = oItems.ContainsKey(oForm) ? oForm
                : oItems.Where(p => p.Value == Convert.ToString(oForm.Tag)).Select(p => p.Key).FirstOrDefault();
            if (oKey == null) return Open(sCaption, oForm);
            oItems.Remove(oKey);
            oItems[oForm] = sCaption ?? oForm.Text;
            OnChanged();
            return 1;
        }

        /// <summary>Removes the explorer item of oForm (or, without a form, the item captioned sCaption).</summary>
        public static int Close(string sCaption, Form oForm)
        {
            Form oKey = oForm != null && oItems.ContainsKey(oForm) ? oForm
                : oItems.Where(p => p.Value == sCaption).Select(p => p.Key).FirstOrDefault();
            if (oKey == null) return 0;
            oItems.Remove(oKey);
            OnChanged();
            return 1;
        }

        /// <summary>Runs an operation on the explorer view (Refresh: the host reloads its list).</summary>
        public static void ExplorerViewOperations(ExpViewOprTypes eOperation)
        {
            foreach (Form oForm in oItems.Keys.Where(f => f.IsDisposed).ToList()) oItems.Remove(oForm);
            OnChanged();
        }

        private static void OnChanged()
        {
            ExplorerChanged?.Invoke(null, EventArgs.Empty);
        }

        #endregion

        #region Existing windows

        /// <summary>
        /// Brings up the open window captioned sCaption (restored, in front, active).
        /// Returns 1 when there is one, 0 when not.
        /// </summary>
        public int ShowExistingForm(string sCaption)
        {
            Form oForm = oItems.Where(p => !p.Key.IsDisposed && p.Value == sCaption).Select(p => p.Key).FirstOrDefault()
                ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed && f.Text == sCaption);
            if (oForm == null) return 0;
            if (oForm.WindowState == FormWindowState.Minimized) oForm.WindowState = FormWindowState.Normal;
            if (!oForm.Visible) oForm.Show();
            oForm.BringToFront();
            oForm.Activate();
            return 1;
        }

        #endregion
    }

    /// <summary>Fits a module window to the host's user interface (culture reading order, host icon).</summary>
    public class CGuiApi
    {
        /// <summary>Result codes of CustomiseUI.</summary>
        public static class enumCGuiApi
        {
            /// <summary>No error.</summary>
            public const int NO_ERR = 1;
            /// <summary>Failure.</summary>
            public const int ERR = -1;
        }

        /// <summary>
        /// Customises roForm of module sAssemblyName: the reading order follows the current UI culture
        /// and the window takes the host main window's icon. Returns enumCGuiApi.NO_ERR or ERR.
        /// </summary>
        public int CustomiseUI(string sAssemblyName, ref Form roForm, ref string rsErr)
        {
            try
            {
                if (roForm == null || roForm.IsDisposed)
                {
                    rsErr = "No window to customise.";
                    return enumCGuiApi.ERR;
                }
                roForm.RightToLeft = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
                Form oThis = roForm;
                Form oHost = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsMdiContainer && f != oThis);
                if (oHost != null && oHost.Icon != null) roForm.Icon = oHost.Icon;
                return enumCGuiApi.NO_ERR;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return enumCGuiApi.ERR;
            }
        }
    }

    /// <summary>Initialises the windows of a module and keeps the list of the live ones.</summary>
    public class CWEIManager
    {
        /// <summary>Result codes of Initialise.</summary>
        public static class enumCWEI
        {
            /// <summary>No error.</summary>
            public const int NO_ERR = 1;
            /// <summary>Failure.</summary>
            public const int ERR = -1;
        }

        private static readonly Dictionary<string, List<Form>> oWindows = new Dictionary<string, List<Form>>(StringComparer.OrdinalIgnoreCase);
        private readonly Tools oTools;

        /// <summary>Creates the manager on the session's Tools.</summary>
        public CWEIManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The live windows initialised for module and form name ("module/form").</summary>
        public static IReadOnlyDictionary<string, List<Form>> Windows { get { return oWindows; } }

        /// <summary>
        /// Initialises window roWindow (a Form) named sFormName of module sModule: it is listed under
        /// "module/form" until it closes. Returns enumCWEI.NO_ERR, or ERR with the reason in rsErr.
        /// </summary>
        public int Initialise(string sModule, string sFormName, ref object roWindow, ref string rsErr)
        {
            Form oForm = roWindow as Form;
            if (oForm == null || oForm.IsDisposed)
            {
                rsErr = "No window to initialise.";
                return enumCWEI.ERR;
            }
            string sKey = (sModule ?? string.Empty) + "/" + (sFormName ?? oForm.Name);
            if (!oWindows.TryGetValue(sKey, out List<Form> lst)) oWindows[sKey] = lst = new List<Form>();
            if (!lst.Contains(oForm))
            {
                lst.Add(oForm);
                oForm.FormClosed += (s, e) => lst.Remove(oForm);
            }
            return enumCWEI.NO_ERR;
        }
    }
}
