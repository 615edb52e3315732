using System;
using System.Data;
using Shared;
using ModuleKit;

namespace LevelManager
{
    /// <summary>
    /// The level tree (genealogy) of the objects: GENEALOGY rows (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE,
    /// LEVEL_DESCRIPTION, GENEALOGY_STRING) with the task and document settings of a level (DP_LEVEL_TASK, DP_LEVEL_DOC).
    /// </summary>
    public class LevelTools
    {
        private Tools oTools;

        /// <summary>Creates the tools on the shared Tools.</summary>
        public LevelTools(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>Genealogy string of a level (the object kind, any of the Objects enumerations, is not needed to find it).</summary>
        public int Get_Genealogy_String(object eObject, int iGenoKey, ref string sGenealogyString, ref string sErr)
        {
            object o = Db.Scalar(oTools, ref sErr, "SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = {0}", iGenoKey);
            if (o == null) return sErr.Length > 0 ? -1 : 0;
            sGenealogyString = o.ToString();
            return 1;
        }

        /// <summary>The level and its parents up to the root (GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING), root first.</summary>
        public int GetSelectedGenealogy(object eObject, int iGenoKey, ref DataTable dtGenealogy, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr,
                "WITH RECURSIVE G AS (SELECT GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING, 0 AS DEPTH FROM GENEALOGY WHERE GENO_KEY = {0} " +
                "UNION ALL SELECT P.GENO_KEY, P.PARENT_GENO_KEY, P.OBJECT, P.LEVEL_NUMBER, P.LEVEL_CODE, P.LEVEL_DESCRIPTION, P.GENEALOGY_STRING, G.DEPTH + 1 FROM GENEALOGY P INNER JOIN G ON P.GENO_KEY = G.PARENT_GENO_KEY WHERE G.DEPTH < 50) " +
                "SELECT GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING FROM G ORDER BY DEPTH DESC", iGenoKey);
            if (oDt == null) return -1;
            dtGenealogy = oDt;
            return 1;
        }

        /// <summary>The default task level: the one marked default in DP_LEVEL_TASK, else the first task genealogy.</summary>
        public int GetDefaultTaskGenealogy(ref int iGenoKey, ref string sErr)
        {
            int iKey = Db.Int(oTools, -1, "SELECT MIN(GENO_KEY) FROM DP_LEVEL_TASK WHERE IS_DEFAULT = 1");
            if (iKey <= 0) iKey = Db.Int(oTools, -1, "SELECT MIN(GENO_KEY) FROM GENEALOGY WHERE OBJECT = {0}", (int)Shared.Enumerators.Objects.Task);
            if (iKey <= 0) { sErr = "No task genealogy is defined."; return -1; }
            iGenoKey = iKey;
            return 1;
        }

        /// <summary>Whether tasks of the level are document tasks (DP_LEVEL_TASK.DOC_NO_REQ_SCHE = 1 or a default document genealogy).</summary>
        public int IsDocumentTask(int iGenoKey, ref bool bIsDocumentTask, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT DOC_NO_REQ_SCHE, DEF_DOC_GENO_KEY FROM DP_LEVEL_TASK WHERE GENO_KEY = {0}", iGenoKey);
            if (oDt == null) return -1;
            bIsDocumentTask = oDt.Rows.Count > 0 && (Db.Col(oDt.Rows[0], "DOC_NO_REQ_SCHE", 0) == 1 || Db.Col(oDt.Rows[0], "DEF_DOC_GENO_KEY", 0) > 0);
            return 1;
        }
    }

    /// <summary>Rights on levels.</summary>
    public class LevelSecurity
    {
        private Tools oTools;

        /// <summary>Creates the object on the shared Tools.</summary>
        public LevelSecurity(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>
        /// 1 when the user may create documents in the document level: the level has document settings (DP_LEVEL_DOC) and no resource
        /// pool, or the user (or one of his groups) is in its pool; 0 when not. <paramref name="sSql"/> gets the query used.
        /// </summary>
        public int GetDocCreateAccess(string sLogin, int iDocGenoKey, ref string sSql)
        {
            sSql = Db.Sql(oTools, "SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM DP_LEVEL_DOC WHERE GENO_KEY = {0}) THEN 0 " +
                "WHEN NOT EXISTS (SELECT 1 FROM DP_LEVEL_DOC_RESOURCE_POOL WHERE GENO_KEY = {0}) AND NOT EXISTS (SELECT 1 FROM DP_LEVEL_DOC_GRP_RESOURCE_POOL WHERE GENO_KEY = {0}) THEN 1 " +
                "WHEN EXISTS (SELECT 1 FROM DP_LEVEL_DOC_RESOURCE_POOL WHERE GENO_KEY = {0} AND UPPER(LOGIN_NAME) = UPPER({1})) THEN 1 " +
                "WHEN EXISTS (SELECT 1 FROM DP_LEVEL_DOC_GRP_RESOURCE_POOL P INNER JOIN USERS_IN_GROUP U ON U.GROUP_CODE = P.GROUP_CODE WHERE P.GENO_KEY = {0} AND UPPER(U.LOGIN_NAME) = UPPER({1})) THEN 1 " +
                "ELSE 0 END", iDocGenoKey, sLogin ?? string.Empty);
            return Db.Int(oTools, -1, sSql);
        }
    }
}
