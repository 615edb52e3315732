using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using ModuleKit;
using NO = Shared.NucleusEnumerators.Nucleus_Objects;

namespace EPCBL
{
    /// <summary>
    /// The objects related to tasks (WBS_OBJECTS) and the details of objects of each kind, in one row shape: OBJECT_ID, OBJECT_TYPE,
    /// OBJECT_TYPE_DESC, OBJ_NO, ITEM_DESCRIPTION, INT_REV_NO, REV_NO_VALUE, USER_REV_NO_VALUE, SHEET_NO, DOC_STATUS, LINK_TYPE,
    /// LINK_TYPE_DESC, WEIGHTAGE, PERCENTAGE_PROGRESS, TASK_ID.
    /// </summary>
    public class WBS
    {
        private Tools oTools;

        /// <summary>Creates the object on the shared Tools.</summary>
        public WBS(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        private const string RELATED =
            "SELECT W.OBJECT_ID, W.OBJECT_TYPE, CASE W.OBJECT_TYPE WHEN 0 THEN 'Document' WHEN 1 THEN 'Task' WHEN 2 THEN 'Part' WHEN 3 THEN 'BOM' WHEN 5 THEN 'Correspondence' ELSE 'Object' END AS OBJECT_TYPE_DESC, " +
            "COALESCE(D.DOC_NO, T.TASK_NAME, P.PART_NO, CAST(B.BOM_ID AS VARCHAR)) AS OBJ_NO, COALESCE(D.DOC_DESCRIPTION, T.REMARKS, P.PART_DESC, '') AS ITEM_DESCRIPTION, " +
            "COALESCE(D.INT_REV_NO, 0) AS INT_REV_NO, D.REV_NO_VALUE, D.USER_REV_NO_VALUE, D.SHEET_NO, D.DOC_STATUS, D.IDOC_ID, W.LINK_TYPE, " +
            "CASE W.LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END AS LINK_TYPE_DESC, W.WEIGHTAGE, W.PERCENTAGE_PROGRESS, W.WORK_PERCENT, W.TASK_ID, W.TASK_REV_NO " +
            "FROM WBS_OBJECTS W LEFT JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID AND W.OBJECT_TYPE IN (0, 5) LEFT JOIN WBS_DETAILS T ON T.TASK_ID = W.OBJECT_ID AND W.OBJECT_TYPE = 1 " +
            "LEFT JOIN PART_MASTER P ON P.PART_ID = W.OBJECT_ID AND W.OBJECT_TYPE = 2 LEFT JOIN BOM_HDR B ON B.BOM_ID = W.OBJECT_ID AND W.OBJECT_TYPE = 3 ";

        /// <summary>The objects related to a task.</summary>
        public int GetObjectDetails(int iTaskId, ref DataSet dsObjects, ref string sErr)
        {
            return Db.Fill(oTools, ref dsObjects, ref sErr, RELATED + "WHERE W.TASK_ID = {0} ORDER BY W.OBJECT_TYPE, OBJ_NO", iTaskId);
        }

        /// <summary>The objects related to a revision of a task.</summary>
        public int GetObjectDetails(int iTaskId, int iTaskRevNo, ref DataSet dsObjects, ref string sErr)
        {
            return Db.Fill(oTools, ref dsObjects, ref sErr, RELATED + "WHERE W.TASK_ID = {0} AND COALESCE(W.TASK_REV_NO, 0) = {1} ORDER BY W.OBJECT_TYPE, OBJ_NO", iTaskId, iTaskRevNo);
        }

        /// <summary>Details of one object of a kind.</summary>
        public int GetObjectDetails(int iObjectId, NO eObject, ref DataSet dsObjects, ref string sErr)
        {
            return GetObjectDetails(iObjectId.ToString(), eObject, ref dsObjects, ref sErr);
        }

        /// <summary>Details of objects of a kind (comma-separated ids), as rows to relate to a task (link, weightage 0).</summary>
        public int GetObjectDetails(string sObjectIds, NO eObject, ref DataSet dsObjects, ref string sErr)
        {
            List<int> lstIds = (sObjectIds ?? "").Split(',').Select(s => Db.ToInt(s.Trim())).Where(i => i > 0).ToList();
            string sTail = ", 0 AS LINK_TYPE, 'Link' AS LINK_TYPE_DESC, 0 AS WEIGHTAGE, 0 AS PERCENTAGE_PROGRESS ";
            string sSql;
            switch (eObject)
            {
                case NO.Task:
                    sSql = "SELECT TASK_ID AS OBJECT_ID, 1 AS OBJECT_TYPE, 'Task' AS OBJECT_TYPE_DESC, TASK_NAME AS OBJ_NO, COALESCE(REMARKS, '') AS ITEM_DESCRIPTION, COALESCE(TASK_REVNO, 0) AS INT_REV_NO, " +
                        "STATUS AS DOC_STATUS, TASK_ID, WBS_ID" + sTail + "FROM WBS_DETAILS WHERE TASK_ID IN ({0})";
                    break;
                case NO.Part:
                    sSql = "SELECT PART_ID AS OBJECT_ID, 2 AS OBJECT_TYPE, 'Part' AS OBJECT_TYPE_DESC, PART_NO AS OBJ_NO, COALESCE(PART_DESC, '') AS ITEM_DESCRIPTION, 0 AS INT_REV_NO, PART_ID, GENO_KEY" + sTail +
                        "FROM PART_MASTER WHERE PART_ID IN ({0})";
                    break;
                case NO.BOM:
                    sSql = "SELECT B.BOM_ID AS OBJECT_ID, 3 AS OBJECT_TYPE, 'BOM' AS OBJECT_TYPE_DESC, COALESCE(P.PART_NO, '') || ' BOM ' || CAST(B.BOM_ID AS VARCHAR) AS OBJ_NO, COALESCE(P.PART_DESC, '') AS ITEM_DESCRIPTION, " +
                        "0 AS INT_REV_NO, B.BOM_ID, B.PARENT_PART_ID" + sTail + "FROM BOM_HDR B LEFT JOIN PART_MASTER P ON P.PART_ID = B.PARENT_PART_ID WHERE B.BOM_ID IN ({0})";
                    break;
                default:
                    sSql = "SELECT D.IDOC_ID AS OBJECT_ID, 0 AS OBJECT_TYPE, 'Document' AS OBJECT_TYPE_DESC, D.DOC_NO AS OBJ_NO, COALESCE(D.DOC_DESCRIPTION, '') AS ITEM_DESCRIPTION, COALESCE(D.INT_REV_NO, 0) AS INT_REV_NO, " +
                        "D.REV_NO_VALUE, D.USER_REV_NO_VALUE, D.SHEET_NO, D.DOC_STATUS, D.IDOC_ID, D.DOC_NO, D.GENO_KEY" + sTail + "FROM DOC_INFO D WHERE D.IDOC_ID IN ({0})";
                    break;
            }
            return Db.Fill(oTools, ref dsObjects, ref sErr, sSql, lstIds);
        }
    }
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the WBS calls that hand their message back through an out parameter.</summary>
public static class WBSOutCalls
{
    /// <summary>GetObjectDetails of a task with an out message.</summary>
    public static int GetObjectDetails(this EPCBL.WBS oWBS, int iTaskId, ref DataSet dsObjects, out string sErr)
    {
        sErr = string.Empty;
        return oWBS.GetObjectDetails(iTaskId, ref dsObjects, ref sErr);
    }
}
