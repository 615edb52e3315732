using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace DocGen
{
    /// <summary>Document-number generation for a project.</summary>
    public class Generator
    {
        private Tools oTools;

        /// <summary>Creates the generator on the shared Tools.</summary>
        public Generator(ref Tools oTools)
        {
            this.oTools = oTools;
        }
    }

    /// <summary>
    /// Picks the numbering template (NUM_TEMPLATE) for a document of a project (the first row of the document info: ORDER_ID); the
    /// templates of the project and the general ones (no ORDER_ID) are offered. oDsTemplateDetails gets TMPL_ID and TMPL_DESC.
    /// </summary>
    public class frmDocGen : frmPick
    {
        /// <summary>The template picked (table 0: TMPL_ID, TMPL_DESC), or null.</summary>
        public DataSet oDsTemplateDetails { get; private set; }

        public frmDocGen(DataSet dsDocInfo, ref DataSet dsTemplates, bool bSelect, ref Tools oTools)
            : base("Numbering templates", Templates(oTools, Db.HasRows(dsDocInfo) ? Db.Col(dsDocInfo.Tables[0].Rows[0], "ORDER_ID") : -1), false)
        {
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult != DialogResult.OK || oPicked.Rows.Count == 0) return;
                oDsTemplateDetails = new DataSet();
                oDsTemplateDetails.Tables.Add(oPicked);
            };
        }

        private static DataTable Templates(Tools oTools, int iOrderId)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT TMPL_ID, TMPL_DESC, PATTERN FROM NUM_TEMPLATE WHERE ORDER_ID IS NULL OR ORDER_ID = {0} ORDER BY TMPL_DESC", iOrderId) ?? new DataTable();
        }
    }
}
