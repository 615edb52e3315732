using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace CustomProperties
{
    /// <summary>Enumerations of the custom properties (imported under an alias).</summary>
    public static class Enumerators
    {
    }

    /// <summary>
    /// Custom properties (characteristics) of objects. A genealogy (CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID, OBJ_TYPE = object type) has
    /// classes, a class has characteristics (CUSTOM_CLASS_CHAR_MSTR, CUSTOM_CHAR_MSTR); an object's values are the columns named by the
    /// characteristic's FIELD_NAME in its CUSTOM_TASK_CHAR_DETAILS row (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO); list values are
    /// CUSTOM_LOV_MSTR rows, an object's picked list values CUSTOM_OBJECT_CHAR_LOV_VALUES rows.
    /// </summary>
    public class Custom
    {
        private Tools oTools;

        /// <summary>The characteristics are for a workflow stage (limited to the CHAR_IDs of odsWf).</summary>
        public bool IsForWorkflow { get; set; }
        /// <summary>Characteristics of the workflow stage (tables with CHAR_ID).</summary>
        public DataSet odsWf { get; set; }
        /// <summary>Whether ShowCustomCharValues may open the editor.</summary>
        public bool OpenShowDialogue { get; set; } = true;

        /// <summary>Creates the object on the shared Tools.</summary>
        public Custom(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        #region Reading

        /// <summary>The characteristics of a genealogy for an object type (CHAR_ID, CHAR_NAME, FIELD_NAME, CLASS_ID, DATA_TYPE, LOV_TYPE, IS_MANDATORY, DEFAULT_VALUE ...).</summary>
        internal DataTable Characteristics(int iGenoKey, int iObjectType, ref string sErr)
        {
            return Db.Table(oTools, ref sErr,
                "SELECT DISTINCT CCM.CHAR_ID, CCM.CHAR_NAME, COALESCE(COT.FIELD_NAME, CCM.FIELD_NAME) AS FIELD_NAME, CCCM.CLASS_ID, CCM.TABLE_ID, CCM.DATA_TYPE, CCM.LOV_TYPE, " +
                "CCM.FIELD_SIZE, CCM.DECIMAL_SIZE, COALESCE(CCCM.IS_MANDATORY, 0) AS IS_MANDATORY, CCM.DEFAULT_VALUE, 1 AS CAN_VIEW, 1 AS CAN_MODIFY " +
                "FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID = COCL.CLASS_ID AND COALESCE(CCCM.IS_OBSOLETE, 0) = 0 " +
                "INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON COT.CHAR_ID = CCM.CHAR_ID AND COT.OBJECT_TYPE = COCL.OBJ_TYPE " +
                "WHERE COCL.OBJ_TYPE = {0} AND COCL.OBJ_TYPE_ID = {1} ORDER BY CCM.CHAR_ID", iObjectType, iGenoKey);
        }

        /// <summary>The characteristics of a genealogy (object type given, 0 = task).</summary>
        public int GetCustomChar(int iGenoKey, int iObjectType, ref DataSet dsChars, ref string sErr)
        {
            DataTable oDt = Characteristics(iGenoKey, iObjectType <= 0 ? 1 : iObjectType, ref sErr);
            if (oDt == null) return -1;
            dsChars = new DataSet();
            dsChars.Tables.Add(oDt.Copy());
            return 1;
        }

        /// <summary>
        /// The characteristics of the object's genealogy with the object's values (CHAR_VALUE); with <paramref name="bShow"/> (and
        /// OpenShowDialogue) the editor opens on them. 1 when there are characteristics, 0 when none, -1 on failure.
        /// </summary>
        public int ShowCustomCharValues(int iGenoKey, int iObjectId, int iObjectType, int iRevNo, ref DataSet dsChars, int iAccess, int iMode, bool bShow, ref string sErr)
        {
            return ShowCustomCharValues(iGenoKey, iObjectId, iObjectType, iRevNo, ref dsChars, iAccess, iMode, bShow, ref sErr, false, false);
        }

        /// <summary>As above.</summary>
        public int ShowCustomCharValues(int iGenoKey, int iObjectId, int iObjectType, int iRevNo, ref DataSet dsChars, int iAccess, int iMode, bool bShow, ref string sErr, bool bReadOnly, bool bCopy)
        {
            if (iObjectType <= 0) iObjectType = 1;
            if (iObjectId > 0 && iObjectType == 1)
            {
                int iTaskGeno = Db.Int(oTools, -1, "SELECT GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = {0}", iObjectId);
                if (iTaskGeno > 0) iGenoKey = iTaskGeno;
            }
            DataTable oChars = Characteristics(iGenoKey, iObjectType, ref sErr);
            if (oChars == null) return -1;
            if (IsForWorkflow && odsWf != null)
            {
                HashSet<int> oWf = new HashSet<int>(odsWf.Tables.Cast<DataTable>().Where(t => t.Columns.Contains("CHAR_ID")).SelectMany(t => t.AsEnumerable()).Select(r => Db.Col(r, "CHAR_ID")));
                foreach (DataRow r in oChars.Select()) if (!oWf.Contains(Db.Col(r, "CHAR_ID"))) oChars.Rows.Remove(r);
            }
            oChars.Columns.Add("CHAR_VALUE", typeof(string));
            DataRow oValues = iObjectId > 0 ? ValueRow(iObjectType, iObjectId, iRevNo, ref sErr) : null;
            foreach (DataRow r in oChars.Rows)
            {
                string sField = Db.Str(r, "FIELD_NAME");
                r["CHAR_VALUE"] = oValues != null && oValues.Table.Columns.Contains(sField) ? oValues[sField].ToString() : (iObjectId > 0 ? string.Empty : Db.Str(r, "DEFAULT_VALUE"));
                if (iAccess == 0 || bReadOnly) r["CAN_MODIFY"] = 0;
            }
            oChars.AcceptChanges();
            dsChars = new DataSet();
            oChars.DataSet?.Tables.Remove(oChars);
            dsChars.Tables.Add(oChars);
            if (oChars.Rows.Count == 0) return 0;
            if (bShow && OpenShowDialogue)
            {
                Tools o = oTools;
                using (frmCUstomCharValues oFrm = new frmCUstomCharValues(ref o) { ObjectId = iObjectId, ObjectType = iObjectType, RevisionNumber = iRevNo, IsUpdatable = bReadOnly ? 0 : 1, Datasourse = dsChars })
                {
                    oFrm.ShowDialog();
                    dsChars = oFrm.oDsCharacters;
                }
            }
            return 1;
        }

        /// <summary>The object's row of values (CUSTOM_TASK_CHAR_DETAILS), or null.</summary>
        internal DataRow ValueRow(int iObjectType, int iObjectId, int iRevNo, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT * FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} AND COALESCE(OBJECT_REV_NO, 0) = {2}", iObjectType, iObjectId, Math.Max(0, iRevNo));
            return oDt != null && oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
        }

        /// <summary>Saves the values (CHAR_VALUE by FIELD_NAME) of an object's characteristics into its CUSTOM_TASK_CHAR_DETAILS row.</summary>
        internal int SaveValues(int iObjectType, int iObjectId, int iRevNo, DataTable dtChars, ref string sErr)
        {
            List<string> lstFields = new List<string>();
            List<object> lstValues = new List<object>();
            foreach (DataRow r in dtChars.Rows)
            {
                string sField = Db.Str(r, "FIELD_NAME");
                if (!Regex.IsMatch(sField, "^[A-Za-z_][A-Za-z0-9_]*$") || lstFields.Contains(sField, StringComparer.OrdinalIgnoreCase)) continue;
                string sValue = Db.Str(r, r.Table.Columns.Contains("CHAR_VALUE") ? "CHAR_VALUE" : "VALUE");
                lstFields.Add(sField);
                lstValues.Add(sValue.Length == 0 ? null : sValue);
            }
            if (lstFields.Count == 0) return 1;
            string sExists = Db.Sql(oTools, "SELECT COUNT(*) FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} AND COALESCE(OBJECT_REV_NO, 0) = {2}", iObjectType, iObjectId, Math.Max(0, iRevNo));
            string sSql;
            if (Db.Int(oTools, 0, sExists) > 0)
            {
                sSql = "UPDATE CUSTOM_TASK_CHAR_DETAILS SET " + string.Join(", ", lstFields.Select((f, i) => f + " = {" + (i + 3) + "}").ToArray()) +
                    " WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} AND COALESCE(OBJECT_REV_NO, 0) = {2}";
            }
            else
            {
                sSql = "INSERT INTO CUSTOM_TASK_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, " + string.Join(", ", lstFields.ToArray()) + ") VALUES ({0}, {1}, {2}, " +
                    string.Join(", ", lstFields.Select((f, i) => "{" + (i + 3) + "}").ToArray()) + ")";
            }
            object[] aValues = new object[] { iObjectType, iObjectId, Math.Max(0, iRevNo) }.Concat(lstValues).ToArray();
            return Db.Run(oTools, ref sErr, sSql, aValues);
        }

        #endregion

        #region Checks and lists

        /// <summary>0 (with the names) when a mandatory characteristic has no value, else 1.</summary>
        public int CheckMandatoryEntered(DataSet dsChars, ref string sErr)
        {
            if (!Db.HasRows(dsChars)) return 1;
            string sValueCol = dsChars.Tables[0].Columns.Contains("CHAR_VALUE") ? "CHAR_VALUE" : "VALUE";
            List<string> lstMissing = dsChars.Tables[0].AsEnumerable().Where(r => Db.Col(r, "IS_MANDATORY", 0) == 1 && Db.Str(r, sValueCol).Trim().Length == 0)
                .Select(r => Db.Str(r, "CHAR_NAME")).ToList();
            if (lstMissing.Count == 0) return 1;
            sErr = "Mandatory custom properties without a value: " + string.Join(", ", lstMissing.ToArray());
            return 0;
        }

        /// <summary>1 when <paramref name="sValue"/> is one of the list values of the characteristic in the class, else 0.</summary>
        public int GetLovValue(int iCharId, int iClassId, string sValue)
        {
            return Db.Int(oTools, 0, "SELECT COUNT(*) FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = {0} AND CLASS_ID = {1} AND (LOV_VALUE = {2} OR LOV_DISPLAY = {2})", iCharId, iClassId, sValue ?? "") > 0 ? 1 : 0;
        }

        /// <summary>Replaces the characteristic's picked list values in <paramref name="dsCollected"/> by those of <paramref name="dsPicked"/>.</summary>
        public int CollectingCustomLovs(ref DataSet dsCollected, DataSet dsPicked, int iCharId, bool bAppend, ref string sErr, int iMode)
        {
            if (dsCollected == null) dsCollected = new DataSet();
            if (dsCollected.Tables.Count == 0)
            {
                DataTable oDt = new DataTable("CUSTOM_LOVS");
                foreach (string s in new[] { "CHAR_ID", "CLASS_ID", "LOV_ID" }) oDt.Columns.Add(s, typeof(int));
                oDt.Columns.Add("LOV_VALUE", typeof(string));
                dsCollected.Tables.Add(oDt);
            }
            DataTable oTarget = dsCollected.Tables[0];
            if (!bAppend) foreach (DataRow r in oTarget.Select("CHAR_ID = " + iCharId)) oTarget.Rows.Remove(r);
            if (Db.HasRows(dsPicked))
            {
                foreach (DataRow r in dsPicked.Tables[0].Rows)
                {
                    DataRow n = oTarget.NewRow();
                    n["CHAR_ID"] = iCharId;
                    n["CLASS_ID"] = Db.Col(r, "CLASS_ID");
                    n["LOV_ID"] = Db.Col(r, "LOV_ID");
                    n["LOV_VALUE"] = Db.Str(r, "LOV_VALUE");
                    oTarget.Rows.Add(n);
                }
            }
            dsCollected.AcceptChanges();
            return 1;
        }

        /// <summary>
        /// Applies the rules of the characteristics that depend on this one (CUSTOM_CHAR_DEPENDENCY: when CHAR_ID of the class has LOV_VALUE,
        /// DEP_CHAR_ID gets DEP_VALUE) to the VALUE column of <paramref name="dsChars"/>.
        /// </summary>
        public int Apply_Dependant_CustomProperty(int iClassId, int iCharId, ref DataSet dsChars, ref string sErr)
        {
            if (!Db.HasRows(dsChars)) return 1;
            DataRow[] oSource = dsChars.Tables[0].Select("CHAR_ID = " + iCharId);
            if (oSource.Length == 0) return 1;
            DataTable oRules = Db.Table(oTools, ref sErr, "SELECT DEP_CHAR_ID, DEP_VALUE FROM CUSTOM_CHAR_DEPENDENCY WHERE CLASS_ID = {0} AND CHAR_ID = {1} AND LOV_VALUE = {2}",
                iClassId, iCharId, Db.Str(oSource[0], "VALUE"));
            if (oRules == null) return -1;
            foreach (DataRow oRule in oRules.Rows)
            {
                foreach (DataRow r in dsChars.Tables[0].Select("CHAR_ID = " + Db.Col(oRule, "DEP_CHAR_ID"))) r["VALUE"] = Db.Str(oRule, "DEP_VALUE");
            }
            return 1;
        }

        #endregion
    }


    #region Windows

    /// <summary>Editor of an object's custom property values (CHAR_NAME, CHAR_VALUE); SaveCustomPropertyValues writes them.</summary>
    public class frmCUstomCharValues : Form
    {
        private Tools oTools;
        private readonly DataGridView dgvValues = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private DataSet moDs;

        public int IsFromDocDetails { get; set; }
        public int IsUpdatable { get; set; } = 1;
        public int ObjectId { get; set; } = -1;
        public int ObjectType { get; set; } = 1;
        public int? RevisionNumber { get; set; }

        /// <summary>The characteristics shown (CHAR_ID, CHAR_NAME, FIELD_NAME, CHAR_VALUE, IS_MANDATORY ...).</summary>
        public DataSet Datasourse
        {
            get { return moDs; }
            set
            {
                moDs = value;
                dgvValues.DataSource = Db.HasRows(moDs) ? moDs.Tables[0] : null;
            }
        }

        /// <summary>The characteristics with the values entered.</summary>
        public DataSet oDsCharacters { get { dgvValues.EndEdit(); return moDs; } }

        public frmCUstomCharValues(ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Custom properties";
            Size = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            dgvValues.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn c in dgvValues.Columns)
                {
                    c.Visible = c.DataPropertyName == "CHAR_NAME" || c.DataPropertyName == "CHAR_VALUE" || c.DataPropertyName == "IS_MANDATORY";
                    c.ReadOnly = IsUpdatable != 1 || c.DataPropertyName != "CHAR_VALUE";
                }
            };
            Button btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom };
            btnSave.Click += (s, e) => { if (SaveCustomPropertyValues() == 1) DialogResult = DialogResult.OK; };
            Controls.Add(dgvValues);
            Controls.Add(btnSave);
        }

        /// <summary>Checks the mandatory values and saves them for the object: 1 saved (or nothing to save), 0 when a mandatory value is missing, -1 on failure.</summary>
        public int SaveCustomPropertyValues()
        {
            dgvValues.EndEdit();
            if (!Db.HasRows(moDs)) return 1;
            Tools o = oTools;
            Custom oCustom = new Custom(ref o);
            string sErr = string.Empty;
            if (oCustom.CheckMandatoryEntered(moDs, ref sErr) == 0) { MessageBox.Show(sErr, oTools.ApplicationName); return 0; }
            if (ObjectId <= 0 || IsUpdatable != 1) return 1;
            if (oCustom.SaveValues(ObjectType, ObjectId, RevisionNumber ?? 0, moDs.Tables[0], ref sErr) != 1) { MessageBox.Show(sErr, oTools.ApplicationName); return -1; }
            moDs.AcceptChanges();
            return 1;
        }
    }

    /// <summary>
    /// The list values (CUSTOM_LOV_MSTR) of a characteristic in a class, limited to the project's values (CUSTOM_PROJECT_LOV) when the
    /// project has some; the values ticked come back in coDs (LOV_ID, LOV_VALUE, LOV_DISPLAY, CHAR_ID, CLASS_ID).
    /// </summary>
    public class frmSearchLOV : frmPick
    {
        public bool bfromTaskDetails { get; set; }
        /// <summary>The values picked, or null.</summary>
        public DataSet coDs { get; private set; }
        public int Folder_ID { get; set; } = -1;
        public int iOrderID { get; set; } = -1;
        /// <summary>Values already chosen (comma separated), shown ticked.</summary>
        public string sLOVvalues { get; set; } = string.Empty;

        public frmSearchLOV(ref Tools oTools, int iClassId, int iCharId, int iObjectType, int? iObjectId, int? iRevNo, DataTable dtSelected, bool bSingle)
            : base("List values", Values(oTools, iClassId, iCharId), !bSingle)
        {
            Tools o = oTools;
            Shown += (s, e) =>
            {
                HashSet<string> oChosen = new HashSet<string>((sLOVvalues ?? "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0), StringComparer.OrdinalIgnoreCase);
                int iProjectValues = Db.Int(o, 0, "SELECT COUNT(*) FROM CUSTOM_PROJECT_LOV PL INNER JOIN CUSTOM_LOV_MSTR LM ON LM.LOV_ID = PL.LOV_ID WHERE PL.ORDER_ID = {0} AND LM.CHAR_ID = {1}", iOrderID, iCharId);
                string sErr = string.Empty;
                DataTable oProjectValues = iProjectValues > 0 ? Db.Table(o, ref sErr, "SELECT LOV_ID FROM CUSTOM_PROJECT_LOV WHERE ORDER_ID = {0}", iOrderID) : null;
                HashSet<int> oProject = oProjectValues == null ? null : new HashSet<int>(oProjectValues.AsEnumerable().Select(r => Db.Col(r, "LOV_ID")));
                foreach (DataGridViewRow r in dgvRows.Rows)
                {
                    if (!(r.DataBoundItem is DataRowView v)) continue;
                    if (oProject != null && !oProject.Contains(Db.Col(v.Row, "LOV_ID"))) { dgvRows.CurrentCell = null; r.Visible = false; continue; }
                    r.Selected = oChosen.Contains(Db.Str(v.Row, "LOV_ID")) || oChosen.Contains(Db.Str(v.Row, "LOV_VALUE"));
                }
            };
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult != DialogResult.OK) return;
                coDs = new DataSet();
                coDs.Tables.Add(oPicked);
            };
        }

        private static DataTable Values(Tools oTools, int iClassId, int iCharId)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT LOV_ID, LOV_VALUE, LOV_DISPLAY, LOV_DESCRIPTION, CHAR_ID, CLASS_ID FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = {0} AND ({1} <= 0 OR CLASS_ID = {1}) ORDER BY LOV_VALUE",
                iCharId, iClassId) ?? new DataTable();
        }
    }

    /// <summary>Values of a characteristic filled from the product's objects: its list values, else the values objects already carry; sSelectedValue gets the pick.</summary>
    public class frmSearchWrenchLOV : frmPick
    {
        /// <summary>The value picked ("" when none).</summary>
        public string sSelectedValue { get; private set; } = string.Empty;

        public frmSearchWrenchLOV(ref Tools oTools, int iClassId, int iCharId) : base("Values", Values(oTools, iCharId), false)
        {
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult == DialogResult.OK && oPicked.Rows.Count > 0) sSelectedValue = oPicked.Rows[0]["VALUE"].ToString();
            };
        }

        private static DataTable Values(Tools oTools, int iCharId)
        {
            string sErr = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT DISTINCT LOV_VALUE AS VALUE, LOV_DISPLAY AS DISPLAY FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = {0} ORDER BY LOV_VALUE", iCharId);
            if (oDt != null && oDt.Rows.Count > 0) return oDt;
            string sField = Convert.ToString(Db.Scalar(oTools, ref sErr, "SELECT FIELD_NAME FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID = {0}", iCharId));
            if (!Regex.IsMatch(sField, "^[A-Za-z_][A-Za-z0-9_]*$")) return oDt ?? new DataTable();
            return Db.Table(oTools, ref sErr, "SELECT DISTINCT CAST(" + sField + " AS VARCHAR) AS VALUE FROM CUSTOM_TASK_CHAR_DETAILS WHERE " + sField + " IS NOT NULL ORDER BY 1") ?? new DataTable();
        }
    }

    #endregion
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the Custom calls that hand their message back through an out parameter.</summary>
public static class CustomOutCalls
{
    /// <summary>ShowCustomCharValues with an out message.</summary>
    public static int ShowCustomCharValues(this CustomProperties.Custom oCustom, int iGenoKey, int iObjectId, int iObjectType, int iRevNo, ref DataSet dsChars, int iAccess, int iMode, bool bShow, out string sErr, bool bReadOnly, bool bCopy)
    {
        sErr = string.Empty;
        return oCustom.ShowCustomCharValues(iGenoKey, iObjectId, iObjectType, iRevNo, ref dsChars, iAccess, iMode, bShow, ref sErr, bReadOnly, bCopy);
    }
}
