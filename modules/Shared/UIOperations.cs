// Host-window services of the Shared module: the explorer list of open windows (UIOperations), the UI
// customisation of a window (CGuiApi) and the plug-ins of a module window (CWEIManager).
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

    /// <summary>
    /// Runs the plug-ins (extensions) of a module window. A plug-in is a public method of a class in an
    /// assembly of the application folder; it gets the calling window and may change it (for example its
    /// iWEIRoute field). The plug-ins of a window are listed in the application settings under
    /// "WEI.&lt;assembly&gt;.&lt;class&gt;" as "PluginAssembly.dll,Class,Method" entries separated by ';'.
    /// </summary>
    public class CWEIManager
    {
        /// <summary>Result codes of Initialise.</summary>
        public static class enumCWEI
        {
            /// <summary>No error (the plug-ins present ran, or there were none).</summary>
            public const int NO_ERR = 1;
            /// <summary>Failure.</summary>
            public const int ERR = -1;
        }

        private readonly Tools oTools;

        /// <summary>Creates the manager on the session's Tools.</summary>
        public CWEIManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>Runs the plug-ins listed for window sClass of assembly sAssembly with roCaller.</summary>
        public int Initialise(string sAssembly, string sClass, ref object roCaller, ref string rsErr)
        {
            string sList = System.Configuration.ConfigurationManager.AppSettings["WEI." + sAssembly + "." + sClass];
            foreach (string sEntry in (sList ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] saPart = sEntry.Split(',').Select(x => x.Trim()).ToArray();
                if (saPart.Length != 3)
                {
                    rsErr = "Invalid plug-in entry: " + sEntry;
                    return enumCWEI.ERR;
                }
                if (Initialise(sAssembly, sClass, saPart[0], saPart[1], saPart[2], ref roCaller, ref rsErr) != enumCWEI.NO_ERR) return enumCWEI.ERR;
            }
            return enumCWEI.NO_ERR;
        }

        /// <summary>
        /// Runs method sMethod of class sPluginClass in plug-in assembly sPluginAssembly for window sClass
        /// with roCaller, when that assembly is present in the application folder. The method may take
        /// (ref object), (object) or nothing; the class is made with (ref Tools) or without arguments.
        /// </summary>
        public int Initialise(string sAssembly, string sClass, string sPluginAssembly, string sPluginClass, string sMethod,
            ref object roCaller, ref string rsErr)
        {
            try
            {
                string sPath = System.IO.Path.Combine(oTools.ApplicationPath, sPluginAssembly ?? string.Empty);
                if (string.IsNullOrEmpty(sPluginAssembly) || !System.IO.File.Exists(sPath)) return enumCWEI.NO_ERR;
                Type oType = System.Reflection.Assembly.LoadFrom(sPath).GetTypes()
                    .FirstOrDefault(t => t.FullName == sPluginClass || t.Name == sPluginClass);
                if (oType == null) throw new InvalidOperationException(sPluginAssembly + " has no class " + sPluginClass + ".");
                System.Reflection.MethodInfo oMethod = oType.GetMethods().FirstOrDefault(m => m.Name == sMethod && m.GetParameters().Length <= 1);
                if (oMethod == null) throw new InvalidOperationException(sPluginClass + " has no method " + sMethod + ".");
                object oPlugin = null;
                if (!oMethod.IsStatic)
                {
                    System.Reflection.ConstructorInfo oCtor = oType.GetConstructor(new[] { typeof(Tools).MakeByRefType() });
                    oPlugin = oCtor != null ? oCtor.Invoke(new object[] { oTools }) : Activator.CreateInstance(oType);
                }
                object[] oArgs = oMethod.GetParameters().Length == 0 ? new object[0] : new[] { roCaller };
                object oResult = oMethod.Invoke(oPlugin, oArgs);
                if (oArgs.Length == 1) roCaller = oArgs[0];
                return oResult is int iResult && iResult < 0 ? enumCWEI.ERR : enumCWEI.NO_ERR;
            }
            catch (Exception ex)
            {
                rsErr = (ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).Message;
                return enumCWEI.ERR;
            }
        }
    }
}
