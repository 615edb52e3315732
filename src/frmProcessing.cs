/*
 * Borderless progress form, kept out of the taskbar, whose only run-time work shown is on Load.
 * There, Localise hands the form to the shared GUI API for customisation under the executing
 * assembly's name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Nucleus;

namespace WorkBreakdown
{
    public partial class frmProcessing : Form
    {
        public frmProcessing()
        {
            InitializeComponent();
        }

        private void timRefresh_Tick(object sender, EventArgs e)
        {
        }

        private void frmProcessing_Load(object sender, EventArgs e)
        {
            Localise();
        }

        private void frmProcessing_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        private void pnlWorkInProgress_Paint(object sender, PaintEventArgs e)
        {
        }

        #region "Function: Localise()"
        /// <summary>
        /// Passes the form by reference with the assembly name to CustomiseUI. Its return code and
        /// message are not acted on and any exception is swallowed, so loading carries on whatever
        /// the outcome.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi cgac = new Shared.CGuiApi();
            Form frm = null;
            string sMsg = string.Empty;

            try
            {
                frm = this;
                if (cgac.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref frm, ref sMsg) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {

                }
            }
            catch
            {
                //do nothing
            }
        } 
        #endregion Function: Localise()
    }
}
