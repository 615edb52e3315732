/*
 * Declares types nested in the task workspace form: a callback delegate that takes a DataTable, a
 * parameterless delegate that returns an int, and a mode enumeration with explicit values 0 to 6.
 */
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using WMsg;
using Shared;
using WorkBreakdown.Properties;

namespace WorkBreakdown
{   
    /// <summary>
    /// Summary description for frmTaskWorkspace.
    /// </summary>
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {
        public delegate void ChangeCheckINIcon(DataTable oDtDocID);

        public enum TransMode
        {
            Tasks = 0,
            Documents = 1,
            MoM = 2,
            CR = 3,
            CN = 4,
            MyDocuments = 5,
            Mail = 6
        }


        public delegate int Mydelegate();
    }
}
