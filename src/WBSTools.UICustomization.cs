/*
 * Builds the field layout a UI customization screen shows for one object key, view and login, and
 * loads it into a DataSet passed by reference. GetUICustomizationDetails first works out which
 * view to use. It then sends one batch of four or five queries through oTools.GetData: the chosen
 * view's fields, the list of views, the full field master, custom characteristic details and, for
 * tasks, the stored task fields. Afterwards it merges custom characteristic rows into the field
 * tables and falls back to default fields when no view rows came back. Finally it strips part
 * fields when BOM or part integration is off and, for customization object 4, reconciles mandatory
 * characteristics.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using System.Text;
using WMsg;

namespace WorkBreakdown
{
    /// <summary>
    /// Handles WBS Related Functions.
    /// </summary>
    public partial class WBSTools 
    {
        /// <summary>
        /// Returns GetData's non-negative result on success, or -1 with the exception message in
        /// sErr on any failure. iViewId chooses the route: -2 is first resolved in C#, -1 takes the
        /// login's personalised fields, other negatives go through the cached view in SQL, a
        /// positive id takes that shared view and 0 takes the field master. bMultiple forces 0. On
        /// return table 0 holds the fields to show, table 1 the views and table 2 the full field
        /// master plus imported characteristics.
        /// </summary>
        public int GetUICustomizationDetails(int iCustomizationUI, ref int iGenoKey, int iViewId, bool bMultiple,
            ref DataSet oDsFields, ref string sErr)
        {
            // Overwritten by GetData's result; the catch sets it back to -1 on any failure.
            int iRetVal = -1;
            // One slot per result table: [0] view fields, [1] views, [2] field master, [3]
            // characteristic details, [4] stored task fields, which is filled only for tasks with
            // a positive key.
            string[] sSQLs = new string[5];
            StringBuilder oSbSql = new StringBuilder();
            // Running serial number for appended rows, restarted from table 0's row count before
            // each append pass.
            int iFCol = -1;
            // SL_NO read back from an existing table 0 row when a mandatory characteristic
            // replaces it.
            int iSlNo = -1;
            // Locale-specific column names chosen below and spliced into the field and master
            // queries.
            string sFieldDesc = string.Empty;
            string sGroupDesc = string.Empty;
            // Used only to resolve a -2 view before the main batch is built.
            DataSet dsCache = new DataSet();
            try
            {
                // -2 asks for the view to be worked out from three stored sources first: the
                // login's cached view, the shared view marked selected and the login's
                // personalised views. If none of them decides, iViewId stays -2 and the batch's
                // cache branch takes over.
                if (iViewId == -2)
                {
                    // Results arrive as table 0 (cached VIEW_ID for this key, object and login),
                    // table 1 (shared view ids with DISPLAY and IS_SELECTED_VIEW set) and table 2
                    // (the login's personalised view ids). The login name passes through
                    // oTools.CompileSQL before it is quoted.
                    string[] sqls1 =
                    {
                        "*," + "SELECT VIEW_ID FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY =  N'" +  iGenoKey + "' AND CUSTOMIZE_OBJECT =  N'" +  iCustomizationUI + "' AND LOGIN_NAME =  N'" +  oTools.CompileSQL(oTools.LoginName) + "'",
                        "*," + "SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS OGF " +
                        "  WHERE  OGF.GENO_KEY = " + iGenoKey + 
                        " AND OGF.CUSTOMIZE_OBJECT =" + iCustomizationUI +
                        "  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1  ",
                           "*," + "SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS_PERSONALIZE" +
                        " WHERE GENO_KEY= "+ iGenoKey + " AND LOGIN_NAME= N'" +  oTools.CompileSQL(oTools.LoginName) + 
                        "' AND CUSTOMIZE_OBJECT =" + iCustomizationUI + ""
                    };
                    // The return code is not checked here; the branches below judge the outcome
                    // only by which tables and rows came back.
                    oTools.GetData(oTools.Native, sqls1, ref dsCache, ref sErr);
                    // With no result tables at all the view falls back to 0, which routes the
                    // batch to the field master.
                    if (dsCache == null || dsCache.Tables.Count == 0)
                    {
                        iViewId = 0;
                    }
                    else if (dsCache != null && dsCache.Tables.Count > 0 && dsCache.Tables[0].Rows.Count > 0)
                    {
                        // A cached view exists. When the login also has personalised views, the
                        // cached id is used only if it differs from the first personalised id. For
                        // example, cached 7 with personalised 3 gives 7. Cached 7 with
                        // personalised 7 leaves -2, so the batch's cache branch reads
                        // IS_PERSONALIZE and picks the personalised or shared route itself.
                        if (dsCache.Tables.Count > 2 && dsCache.Tables[2].Rows.Count > 0)
                        {
                            // Only the first row of tables 0 and 2 is compared; with no
                            // personalised rows the else below takes the cached id
                            // unconditionally.
                            if (
                                !(oTools.ConvertToInt(dsCache.Tables[0].Rows[0]["VIEW_ID"].ToString()) ==
                                  oTools.ConvertToInt(dsCache.Tables[2].Rows[0]["VIEW_ID"].ToString())))
                                iViewId = oTools.ConvertToInt(dsCache.Tables[0].Rows[0]["VIEW_ID"].ToString());
                        }
                        else
                            iViewId = oTools.ConvertToInt(dsCache.Tables[0].Rows[0]["VIEW_ID"].ToString());
                    }
                    else if (dsCache.Tables.Count > 1 && dsCache.Tables[1].Rows.Count > 0)
                    {
                        // No cached view: the shared selected view from table 1's first row is
                        // used only when a third table came back and the login has no personalised
                        // view. Otherwise iViewId stays -2, and because the batch then finds no
                        // cache row, it starts from the personalised fields.
                        if (dsCache.Tables.Count > 2 && dsCache.Tables[2].Rows.Count == 0)
                        {
                            iViewId = oTools.ConvertToInt(dsCache.Tables[1].Rows[0]["VIEW_ID"].ToString());
                        }
                    }
                }

                // Several documents at once always use view 0, so the negative branches below
                // never apply when bMultiple is true and the batch goes straight to the field
                // master route.
                if (bMultiple) iViewId = 0;
                /* get the locale specific fields */
                switch (oTools.Locale.ToUpper())
                {
                    // The upper-cased Locale picks the suffix of the description columns read from
                    // OBJECT_FIELD_MSTR and OBJECT_GENO_GROUP. A null Locale throws here and ends
                    // in the catch with -1.
                    case "ES":
                        sFieldDesc = "FIELD_DESCRIPTION_ES";
                        sGroupDesc = "GROUP_DESCRIPTION_ES";
                        break;
                    case "JA":
                        sFieldDesc = "FIELD_DESCRIPTION_JA";
                        sGroupDesc = "GROUP_DESCRIPTION_JA";
                        break;
                    case "RU":
                        sFieldDesc = "FIELD_DESCRIPTION_RU";
                        sGroupDesc = "GROUP_DESCRIPTION_RU";
                        break;
                    case "PT":
                        sFieldDesc = "FIELD_DESCRIPTION_PT";
                        sGroupDesc = "GROUP_DESCRIPTION_PT";
                        break;
                    case "DE":
                        sFieldDesc = "FIELD_DESCRIPTION_DE";
                        sGroupDesc = "GROUP_DESCRIPTION_DE";
                        break;
                    case "FR":
                        sFieldDesc = "FIELD_DESCRIPTION_FR";
                        sGroupDesc = "GROUP_DESCRIPTION_FR";
                        break;
                    case "HI":
                        sFieldDesc = "FIELD_DESCRIPTION_HI";
                        sGroupDesc = "GROUP_DESCRIPTION_HI";
                        break;
                    // ZH is the one code whose columns carry the longer _ZH_CN suffix.
                    case "ZH":
                        sFieldDesc = "FIELD_DESCRIPTION_ZH_CN";
                        sGroupDesc = "GROUP_DESCRIPTION_ZH_CN";
                        break;
                    // Any other locale reads the unsuffixed description columns.
                    default:
                        sFieldDesc = "FIELD_DESCRIPTION";
                        sGroupDesc = "GROUP_DESCRIPTION";
                        break;
                }
                // The batch opens by declaring the view id and three route flags, all -1 meaning
                // off. Each branch below turns on exactly one flag, directly or through the cache
                // lookup, and the shared tail runs whichever route is on. This Format call has no
                // arguments and only builds the text.
                sSQLs[0] = string.Format(
                        "*,DECLARE @VIEWID INT;\r\n" +
                        "                                 DECLARE @IS_PERSONALIZE INT; \r\n" +
                        "                                 DECLARE @OBJECT_GENO_FIELDS_PERSONALIZE INT;\r\n" +
                        "                                 DECLARE @OBJECT_GENO_FIELDS INT; \r\n" +
                        "                                 DECLARE @OBJECT_FIELD_MSTR INT; \r\n" +
                        "                                 SET @OBJECT_GENO_FIELDS = -1; \r\n" +
                        "                                 SET @OBJECT_GENO_FIELDS_PERSONALIZE = -1; \r\n" +
                        "                                 SET @OBJECT_FIELD_MSTR = -1; \r\n" +
                        "                                 SET @IS_PERSONALIZE = -1; \r\n" +
                        "                                 SET @VIEWID = -1; ");
                /*if the view id is -1 then select the personalised fields */
                if (iViewId == -1) {
                    // -1 selects personalised fields with @VIEWID left at -1, so the tail reads
                    // the login's view marked IS_SELECTED_VIEW rather than a specific id.
                    sSQLs[0] = sSQLs[0] + string.Format(" SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1 ");
                }
                    /* if the view id is negative and the print is not for a single doc .. we check the object views cache table for a view id */
                else if (iViewId < 0 && !bMultiple)
                {
                    // Other negative ids look up the login's cached view in SQL, with the same
                    // key, object and login filters as the C# cache query. A cache row supplies
                    // @VIEWID and IS_PERSONALIZE: 1 turns on the personalised route and anything
                    // else turns on the shared view route. With no cache row the personalised
                    // route is used, with @VIEWID still -1.
                    sSQLs[0] = sSQLs[0] + string.Format(@"
                                 IF EXISTS(SELECT GENO_KEY FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY = N'{0}'  AND CUSTOMIZE_OBJECT = N'{1}'  AND LOGIN_NAME = N'{2}')
                                  BEGIN 
                                        SELECT @VIEWID = VIEW_ID, @IS_PERSONALIZE = IS_PERSONALIZE FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY = N'{0} ' AND CUSTOMIZE_OBJECT = N'{1}'  AND LOGIN_NAME = N'{2}'
                                         IF(@IS_PERSONALIZE = 1)  
                                         BEGIN 
                                              SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1
                                         END   
                                         ELSE
                                         BEGIN 
                                                SET @OBJECT_GENO_FIELDS = 1 
                                            END 
                                  END 
                                  ELSE
                                  BEGIN
                                        SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1 
                                  END 
                                ", iGenoKey, iCustomizationUI, oTools.CompileSQL(oTools.LoginName));

                }
                else if (iViewId > 0) /* if there is a view id then select the object geno fields */
                {
                    // A positive id names a shared view directly. The tail falls back to the field
                    // master only when the object has neither a selected view nor rows for this id
                    // in OBJECT_GENO_FIELDS.
                    sSQLs[0] = sSQLs[0] + string.Format(@"
                                 SET @VIEWID = {0};
                                 SET @OBJECT_GENO_FIELDS = 1; ", iViewId);
                }
                else
                {
                    // View 0, which bMultiple always produces, goes straight to the field master
                    // route.
                    sSQLs[0] = sSQLs[0] + string.Format(@"
                                 SET @OBJECT_FIELD_MSTR = 1; ");
                }
                // The tail is a fallback chain: personalised fields if the login has a selected
                // personalised view or rows for @VIEWID, else shared view fields if the object has
                // either, else the field master. Each stage runs one UNION query or turns on the
                // next flag, so at most one result set comes back. With @VIEWID below 0 the
                // selected view is read, otherwise rows for @VIEWID. Characteristic rows take
                // CHAR_NAME as FIELD_DESC. For the shared selected view, characteristics not yet
                // stored as custom fields join under 'Custom Details' with SL_NO 99.
                sSQLs[0] = sSQLs[0] + string.Format(@"
                                 IF(@OBJECT_GENO_FIELDS_PERSONALIZE <> -1) 
                                     IF (EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY = N'{0}' AND CUSTOMIZE_OBJECT = N'{1}' AND LOGIN_NAME = N'{2}' AND IS_SELECTED_VIEW = 1)
                                     OR
                                        EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY = N'{0}' AND CUSTOMIZE_OBJECT = N'{1}' AND LOGIN_NAME = N'{2}' AND VIEW_ID = @VIEWID))

                                        BEGIN 
                                            IF(@VIEWID<0)
                                            BEGIN
                                                 SELECT  OGFP.FIELD_NAME, OFM.{3}  AS FIELD_DESC,OGFP.IS_MANDATORY,OGFP.DEFAULT_VALUE,OGFP.DEFAULT_VALUE_INTERNAL,OGG.{4} AS GROUP_NAME,SL_NO,-1 AS CHAR_ID,OGFP.VIEW_ID,1 as IS_PERSONALIZE
                                                 FROM OBJECT_GENO_FIELDS_PERSONALIZE OGFP 
                                                 INNER JOIN OBJECT_FIELD_MSTR OFM ON OGFP.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = N'{1}' 
                                                 INNER JOIN OBJECT_GENO_GROUP OGG ON OGFP.GROUP_ID = OGG.GROUP_ID  
                                                 WHERE OGFP.GENO_KEY = N'{0}' AND OGFP.CUSTOMIZE_OBJECT = N'{1}' AND LOGIN_NAME = N'{2}' AND OGFP.IS_CUSTOM=0 AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1 
                                                  
                                                UNION
                                                SELECT distinct OGF.FIELD_NAME,CCM.CHAR_NAME AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,
	                                            OGG.GROUP_DESCRIPTION AS GROUP_NAME,SL_NO,CCM.CHAR_ID AS CHAR_ID,OGF.VIEW_ID,1 as IS_PERSONALIZE 
	                                            FROM OBJECT_GENO_FIELDS_PERSONALIZE OGF 
	                                            INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID
	                                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON  COCL.OBJ_TYPE_ID={0} and OBJ_TYPE=1
	                                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
	                                            INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON OGF.FIELD_NAME = COT.FIELD_NAME AND COT.OBJECT_TYPE= COCL.OBJ_TYPE AND CCM.CHAR_ID = COT.CHAR_ID
	                                            WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'   AND LOGIN_NAME = N'{2}' AND DISPLAY = 1   AND OGF.IS_CUSTOM=1
	                                            AND IS_SELECTED_VIEW = 1 
                                                ORDER BY SL_NO
                                            END
                                            ELSE
                                            BEGIN
                                                 SELECT  OGFP.FIELD_NAME,OFM.{3}  AS FIELD_DESC,OGFP.IS_MANDATORY,OGFP.DEFAULT_VALUE,OGFP.DEFAULT_VALUE_INTERNAL,OGG.{4} AS GROUP_NAME,SL_NO,-1 AS CHAR_ID,OGFP.VIEW_ID,1 as IS_PERSONALIZE
                                                 FROM OBJECT_GENO_FIELDS_PERSONALIZE OGFP 
                                                 INNER JOIN OBJECT_FIELD_MSTR OFM ON OGFP.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = N'{1}'
                                                 INNER JOIN OBJECT_GENO_GROUP OGG ON OGFP.GROUP_ID = OGG.GROUP_ID  
                                                 WHERE OGFP.GENO_KEY = N'{0}' AND OGFP.CUSTOMIZE_OBJECT = N'{1}' AND LOGIN_NAME = N'{2}'  AND OGFP.IS_CUSTOM=0 AND DISPLAY = 1  AND OGFP.VIEW_ID = @VIEWID 
                                                  UNION
                                                SELECT distinct OGF.FIELD_NAME,CCM.CHAR_NAME AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,
	                                            OGG.GROUP_DESCRIPTION AS GROUP_NAME,SL_NO,CCM.CHAR_ID AS CHAR_ID,OGF.VIEW_ID,1 as IS_PERSONALIZE 
	                                            FROM OBJECT_GENO_FIELDS_PERSONALIZE OGF 
	                                            INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID
	                                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON  COCL.OBJ_TYPE_ID={0} and OBJ_TYPE=1
	                                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
	                                            INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON OGF.FIELD_NAME = COT.FIELD_NAME AND COT.OBJECT_TYPE= COCL.OBJ_TYPE AND CCM.CHAR_ID = COT.CHAR_ID
	                                            WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'   AND LOGIN_NAME = N'{2}' AND DISPLAY = 1   AND OGF.IS_CUSTOM=1  AND OGF.VIEW_ID = @VIEWID 
	                                             ORDER BY SL_NO

                                            END
                                        END 
                                        ELSE
                                        BEGIN 
                                                SET @OBJECT_GENO_FIELDS = 1 
                                        END 
                                        IF(@OBJECT_GENO_FIELDS <> -1) 
                                            IF (EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = N'{0}' AND CUSTOMIZE_OBJECT = N'{1}' AND IS_SELECTED_VIEW = 1) 
                                            OR  
                                            EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = N'{0}' AND CUSTOMIZE_OBJECT = N'{1}' AND VIEW_ID = @VIEWID)) 
                                            BEGIN
                                                IF(@VIEWID<0) 
                                                BEGIN

                                                    SELECT OGF.FIELD_NAME,OFM.{3} AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,
	                                                OGG.{4} AS GROUP_NAME,SL_NO,-1 AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE 
                                                    FROM OBJECT_GENO_FIELDS OGF 
                                                    inner JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = N'{1}'
                                                    INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID
                                                    WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1  AND OGF.IS_CUSTOM=0
                                                    UNION
                                                    SELECT distinct OGF.FIELD_NAME,CCM.CHAR_NAME AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,
	                                                OGG.GROUP_DESCRIPTION AS GROUP_NAME,SL_NO,CCM.CHAR_ID AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE 
	                                                FROM OBJECT_GENO_FIELDS OGF 
	                                                INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID
	                                                INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON  COCL.OBJ_TYPE_ID={0} and OBJ_TYPE=1
	                                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
	                                                INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON OGF.FIELD_NAME = COT.FIELD_NAME AND COT.OBJECT_TYPE= COCL.OBJ_TYPE AND CCM.CHAR_ID = COT.CHAR_ID
	                                                WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'  AND DISPLAY = 1   AND OGF.IS_CUSTOM=1
	                                                AND IS_SELECTED_VIEW = 1 
                                                    UNION 
                                                    SELECT COT.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY,  '' as DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL, 'Custom Details' AS GROUP_NAME 
                                                         ,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,
                                                         (SELECT TOP 1 VIEW_ID FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = N'{0}' AND  CUSTOMIZE_OBJECT = N'{1}'  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1 ) 
		                                                AS VIEW_ID  , 0 AS IS_PERSONALIZE    
                                                     FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
                                                     INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE= COCL.OBJ_TYPE
                                                     WHERE OBJ_TYPE_ID={0} -- AND CCCM.IS_MANDATORY=1 
                                                        AND NOT EXISTS (  
                                                                 SELECT * FROM OBJECT_GENO_FIELDS WHERE  IS_CUSTOM=1 AND GENO_KEY ={0} AND 
                                                                 CUSTOMIZE_OBJECT = {1} AND OBJECT_GENO_FIELDS.FIELD_NAME=COT.FIELD_NAME 
                                                                        )
                                                     UNION   
                                                    SELECT COT.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY,  '' as DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL, 'Custom Details' AS GROUP_NAME 
                                                         ,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,
                                                       (SELECT TOP 1 VIEW_ID FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = N'{0}' AND  CUSTOMIZE_OBJECT = N'{1}'  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1 ) 
		                                                AS VIEW_ID  , 0 AS IS_PERSONALIZE    
                                                     FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
                                                     INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE= COCL.OBJ_TYPE
                                                     WHERE OBJ_TYPE_ID={0}  --AND CCCM.IS_MANDATORY=1 
                                                         AND NOT EXISTS (  
                                                                 SELECT * FROM OBJECT_GENO_FIELDS WHERE  IS_CUSTOM=1 AND GENO_KEY ={0} AND 
                                                                 CUSTOMIZE_OBJECT = {1} AND OBJECT_GENO_FIELDS.FIELD_NAME=COT.FIELD_NAME   AND DISPLAY = 1 
                                                                        )   
                                                     ORDER BY SL_NO 
                                                END
                                                ELSE 
                                                BEGIN
                                                    SELECT  OGF.FIELD_NAME,OFM.{3} AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,OGG.{4} AS GROUP_NAME,SL_NO,-1 AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE 
                                                    FROM OBJECT_GENO_FIELDS OGF 
                                                    INNER JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = N'{1}'
                                                    INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID 
                                                    WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'  AND DISPLAY = 1 AND OGF.IS_CUSTOM=0 AND OGF.VIEW_ID = @VIEWID 

                                                    UNION
			                                        SELECT distinct OGF.FIELD_NAME,CCM.CHAR_NAME AS FIELD_DESC,OGF.IS_MANDATORY,OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,
	                                                OGG.GROUP_DESCRIPTION AS GROUP_NAME,SL_NO,CCM.CHAR_ID AS CHAR_ID,OGF.VIEW_ID,1 as IS_PERSONALIZE 
	                                                FROM OBJECT_GENO_FIELDS OGF 
	                                                INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID
	                                                INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON  COCL.OBJ_TYPE_ID={0} and OBJ_TYPE=1
	                                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
	                                                INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE=1 AND OGF.FIELD_NAME=COT.FIELD_NAME
	                                                WHERE OGF.GENO_KEY = N'{0}' AND OGF.CUSTOMIZE_OBJECT = N'{1}'   AND DISPLAY = 1   AND OGF.IS_CUSTOM=1 AND OGF.VIEW_ID = @VIEWID
	           
--                                                   UNION 
--                                                   SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY, 
--                                                   '' as DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL, 'Custom Details' AS GROUP_NAME,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID 
--                                                   ,0 AS IS_PERSONALIZE   
--                                                   FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  
--                                                   INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID 
--                                                   INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID  
--                                                   WHERE OBJ_TYPE_ID={0}  and CCCM.IS_MANDATORY=1 and not exists (  
--                                                       SELECT * FROM OBJECT_GENO_FIELDS    
--                                                       WHERE VIEW_ID=@VIEWID AND IS_CUSTOM=1 AND GENO_KEY = {0} AND CUSTOMIZE_OBJECT = {1}  
--                                                       AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME) 
--
--                                                   UNION  
--                                                   SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY,  
--                                                   '' as DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL, 'Custom Details' AS GROUP_NAME,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID  
--                                                   ,0 AS IS_PERSONALIZE    
--                                                   FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL 
--                                                   INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID  
--                                                   INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID  
--                                                   WHERE OBJ_TYPE_ID={0}  and CCCM.IS_MANDATORY=1 and not exists ( 
--                                                       SELECT * FROM OBJECT_GENO_FIELDS   
--                                                       WHERE VIEW_ID=@VIEWID AND IS_CUSTOM=1 AND GENO_KEY = {0} AND CUSTOMIZE_OBJECT = {1}   
--                                                       AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME AND DISPLAY = 1) 


                                                    ORDER BY SL_NO 

                                                END
                                            END  
                                            ELSE  
                                            BEGIN  
                                                    SET @OBJECT_FIELD_MSTR = 1  
                                            END  
                                            IF(@OBJECT_FIELD_MSTR <> -1)  
                                                IF EXISTS(SELECT * FROM OBJECT_FIELD_MSTR WHERE CUSTOMIZE_OBJECT = N'{1}' ) 
                                                 BEGIN  
                                                    SELECT OFM.FIELD_NAME,OFM.{3} AS FIELD_DESC,OFM.IS_MANDATORY,'' AS DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL,OGG.{4} AS GROUP_NAME, '' AS SL_NO,-1 AS CHAR_ID,0 as VIEW_ID,0 as IS_PERSONALIZE  
                                                    FROM OBJECT_FIELD_MSTR OFM  
                                                        INNER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID = OGG.GROUP_ID  
                                                        WHERE OFM.CUSTOMIZE_OBJECT = '-999' 
                                                 END  
                                                ", iGenoKey, iCustomizationUI, oTools.CompileSQL(oTools.LoginName), sFieldDesc, sGroupDesc);

                /*get info abt the various views*/
                oSbSql = new StringBuilder();
                // sSQLs[1] lists the views to offer. These are the shared views that have fields
                // for this key and object, plus the login's selected personalised view named
                // 'Personalised View' with IS_PERSONALIZED 1. The view named 'Task-Default' is
                // also included, and the auto-selection below uses it as the fallback id.
                oSbSql.Append("*,SELECT DISTINCT GV.VIEW_ID, ");
                oSbSql.Append("VIEW_NAME, ");
                oSbSql.Append("IS_BASIC, ");
                oSbSql.Append("0 AS IS_PERSONALIZED ");
                oSbSql.Append("FROM   OBJECT_GENO_VIEWS GV ");
                oSbSql.Append("INNER JOIN OBJECT_GENO_FIELDS GF ");
                oSbSql.Append("ON GV.VIEW_ID = GF.VIEW_ID ");
                oSbSql.Append("WHERE  GF.GENO_KEY = " + iGenoKey);
                oSbSql.Append("AND GF.CUSTOMIZE_OBJECT = " + iCustomizationUI);
                oSbSql.Append(" UNION ");
                // UNION drops rows repeated across the three parts, so a view id appears once per
                // name and flag combination.
                oSbSql.Append(" SELECT DISTINCT VIEW_ID,'Personalised View' AS VIEW_NAME, 0 AS IS_BASIC,1 AS IS_PERSONALIZED  ");
                oSbSql.Append(" FROM OBJECT_GENO_FIELDS_PERSONALIZE  ");
                oSbSql.Append(" WHERE GENO_KEY = " + iGenoKey);
                oSbSql.Append(" AND CUSTOMIZE_OBJECT = " + iCustomizationUI);
                oSbSql.Append(" AND IS_SELECTED_VIEW = 1");
                oSbSql.Append(" AND LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'");
                oSbSql.Append(" UNION ");
                oSbSql.Append(" SELECT VIEW_ID, VIEW_NAME, IS_BASIC, 0 AS IS_PERSONALIZED  ");
                oSbSql.Append(" FROM OBJECT_GENO_VIEWS WHERE VIEW_NAME = 'Task-Default'");
                sSQLs[1] = oSbSql.ToString();
                oSbSql = new StringBuilder();
                // sSQLs[2] returns every master field of the object with locale descriptions,
                // blank defaults, CHAR_ID -1 and VIEW_ID 0. SL_NO is 0 for TASK_NAME and 1 for all
                // other fields. DEFAULT_DISPLAY, placed between VIEW_ID and IS_PERSONALIZE, is the
                // one column the field query lacks, and it decides which rows become default
                // fields.
                oSbSql.Append("*,SELECT OFM.FIELD_NAME,OFM." + sFieldDesc + " AS FIELD_DESC," +
                              "OFM.IS_MANDATORY,'' AS DEFAULT_VALUE,'' DEFAULT_VALUE_INTERNAL," +
                              "OGG." + sGroupDesc + " AS GROUP_NAME,"
                              + " CASE FIELD_NAME WHEN 'TASK_NAME' THEN CAST('0' AS INT) ELSE CAST('1' AS INT) END AS SL_NO, "
                              + "-1 AS CHAR_ID,0 as VIEW_ID,OFM.DEFAULT_DISPLAY,0 as IS_PERSONALIZE ");
                // The inner join drops master fields whose GROUP_ID has no OBJECT_GENO_GROUP row.
                oSbSql.Append(" FROM OBJECT_FIELD_MSTR OFM ");
                oSbSql.Append(" INNER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID = OGG.GROUP_ID ");
                // Ordering by group and then SL_NO puts TASK_NAME first within its group, while
                // the other fields of a group tie on SL_NO 1.
                oSbSql.Append(" WHERE OFM.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI +
                              "'  ORDER BY OFM.GROUP_ID, SL_NO ASC");
                sSQLs[2] = oSbSql.ToString();
                oSbSql = new StringBuilder();
                // sSQLs[3] calls GET_CUSTOM_CHAR_DETAILS with the key, the integer value of
                // CustomObjects.Task and the login name. The merge below reads CHAR_ID, CHAR_NAME,
                // FIELD_NAME, IS_MANDATORY and DEFAULT_VALUE from its rows, and
                // DEFAULT_VALUE_INTERNAL only when that column is present.
                oSbSql.Append("*, GET_CUSTOM_CHAR_DETAILS " + iGenoKey + " ," + (int)CustomObjects.Task + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'");
                sSQLs[3] = oSbSql.ToString();
                // sSQLs[4] is built only for a positive key on the TASKS module; otherwise the
                // slot stays null in the array handed to GetData.
                if (iGenoKey > 0 &&
                    iCustomizationUI == (int)UICustomizationToolsModule.TASKS) //Custom could have been brought in .
                {
                    oSbSql = new StringBuilder();
                    // FIELD_DESC prefers the master description and falls back to the
                    // characteristic name. CHAR_ID is -1 for fields with no characteristic link.
                    // Description and group columns here are the unsuffixed ones, whatever the
                    // locale.
                    oSbSql.Append($@"*,  SELECT  OGF.FIELD_NAME,ISNULL(OFM.FIELD_DESCRIPTION,CCM.CHAR_NAME ) AS FIELD_DESC,OGF.IS_MANDATORY,
                                    OGF.DEFAULT_VALUE,OGF.DEFAULT_VALUE_INTERNAL,OGG.GROUP_DESCRIPTION AS 
                                    GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE  ");
                    // LEFT JOINs keep stored fields that have no master entry or no characteristic
                    // link. The join and the WHERE below use the fixed CUSTOMIZE_OBJECT 5 rather
                    // than iCustomizationUI.
                    oSbSql.Append(@" FROM OBJECT_GENO_FIELDS OGF 
                                    LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = 5 ");
                    // Only the group join is INNER, so a stored field whose GROUP_ID has no group
                    // row is dropped.
                    oSbSql.Append(
 @" INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID 
                                 LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON OGF.FIELD_NAME = COT.FIELD_NAME 
                                 LEFT JOIN CUSTOM_CHAR_MSTR CCM ON COT.CHAR_ID = CCM.CHAR_ID ");
                    // Returns displayed fields for this key across all of its views, since there
                    // is no VIEW_ID filter, sorted by SL_NO.
                    oSbSql.Append(" WHERE OGF.GENO_KEY = " + iGenoKey + " AND OGF.CUSTOMIZE_OBJECT = 5  " +
                                  " AND DISPLAY = 1 ORDER BY SL_NO   ");
                    sSQLs[4] = oSbSql.ToString();
                }
                // One call runs every slot. The code below reads result table i as the answer to
                // sSQLs[i], so the order of the array fixes what each table index holds.
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsFields, ref sErr);

                // A negative result is raised as an exception whose text is GetData's message, so
                // the shared catch stores it in sErr and returns -1.
                if (iRetVal < 0)
                {
                    throw new Exception(sErr);
                }

                /*Merge the custom field*/
                if (oDsFields != null && oDsFields.Tables.Count > 3 && oDsFields.Tables[3].Rows.Count > 0)
                {
                    #region "If there is nothing in DB ,Import all"

                    // First pass, inside the merge that runs only when the characteristic result
                    // has rows: when the field master came back non-empty, every characteristic
                    // from table 3 is appended to table 2, mandatory or not.
                    if (oDsFields.Tables[2].Rows.Count > 0)
                    {
                        /*Add custom fields */
                        iFCol = oDsFields.Tables[0].Rows.Count;
                        // SL_NO continues from table 0's row count. With 8 rows in table 0, the
                        // appended characteristics get 9, 10, 11 and so on.
                        for (int i = 0; i < oDsFields.Tables[3].Rows.Count; i++)
                        {
                            iFCol = iFCol + 1;
                            DataRow oDr1;
                            // NewRow takes table 2's schema, so the row also has the
                            // DEFAULT_DISPLAY column set below.
                            oDr1 = oDsFields.Tables[2].NewRow();
                            oDr1[frmTaskDetails.UICustomizationDSColumns.CHAR_ID.ToString()] =
                                oDsFields.Tables[3].Rows[i]["CHAR_ID"];
                            oDr1[frmTaskDetails.UICustomizationDSColumns.DEFAULT_VALUE.ToString()] =
                                oDsFields.Tables[3].Rows[i]["DEFAULT_VALUE"];
                            // DEFAULT_VALUE_INTERNAL is copied only when the procedure returned
                            // that column; otherwise the new row keeps the column's default.
                            if (oDsFields.Tables[3].Columns.Contains("DEFAULT_VALUE_INTERNAL"))
                                oDr1[frmTaskDetails.UICustomizationDSColumns.DEFAULT_VALUE_INTERNAL.ToString()] =
                                    oDsFields.Tables[3].Rows[i]["DEFAULT_VALUE_INTERNAL"];
                            // The characteristic's CHAR_NAME becomes the field description, as in
                            // the SQL characteristic branches.
                            oDr1[frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()] =
                                oDsFields.Tables[3].Rows[i]["CHAR_NAME"];
                            oDr1[frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString()] =
                                oDsFields.Tables[3].Rows[i]["FIELD_NAME"];
                            // Every imported characteristic is grouped under the caption returned
                            // for message key M_547 rather than under a database group.
                            oDr1[frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()] =
                                WMsg.MsgManager.GetCaptions("M_547");
                            oDr1[frmTaskDetails.UICustomizationDSColumns.IS_MANDATORY.ToString()] =
                                oDsFields.Tables[3].Rows[i]["IS_MANDATORY"];
                            oDr1[frmTaskDetails.UICustomizationDSColumns.SL_NO.ToString()] = iFCol;
                            oDr1[frmTaskDetails.UICustomizationDSColumns.IS_PERSONALIZE.ToString()] = 0;
                            // VIEW_ID is copied from table 2's first row, which sSQLs[2] sets to
                            // 0.
                            oDr1[frmTaskDetails.UICustomizationDSColumns.VIEW_ID.ToString()] =
                                oDsFields.Tables[2].Rows[0][frmTaskDetails.UICustomizationDSColumns.VIEW_ID.ToString()];
                            // DEFAULT_DISPLAY "1" makes the row match the DEFAULT_DISPLAY = '1'
                            // filter used when default fields are copied into table 0.
                            oDr1["DEFAULT_DISPLAY"] = "1";
                            oDsFields.Tables[2].Rows.Add(oDr1);
                        }
                    }

                    #endregion

                    #region " If there is something in DB , Import excess .. "

                    // Second pass, only when the field query returned rows and the key is
                    // positive: mandatory characteristics whose FIELD_NAME is not yet in table 0
                    // are appended there, so a saved layout still shows every required field.
                    if (oDsFields.Tables[0].Rows.Count > 0 && iGenoKey > 0)
                    {
                        var iVal = -1;
                        // New rows take the VIEW_ID of table 0's first row so they belong to the
                        // view being shown.
                        iVal =
                            oTools.ConvertToInt(oDsFields.Tables[0].Rows[0][
                                    frmTaskDetails.UICustomizationDSColumns.VIEW_ID.ToString()]
                                .ToString());
                        // The counter restarts from table 0's row count. With 12 rows, the first
                        // missing mandatory field gets SL_NO 13.
                        iFCol = oDsFields.Tables[0].Rows.Count;
                        for (int i = 0; i < oDsFields.Tables[3].Rows.Count; i++)
                        {
                            // Non-mandatory characteristics are not added to a saved layout in
                            // this pass.
                            if (oTools.ConvertToInt(oDsFields.Tables[3].Rows[i]["IS_MANDATORY"].ToString()) == 1)
                            {
                                // Presence is tested by trimmed FIELD_NAME, and any matching row
                                // counts as present whatever its mandatory flag.
                                if (oDsFields.Tables[0].Select("FIELD_NAME = '" + oDsFields.Tables[3].Rows[i]["FIELD_NAME"].ToString().Trim() + "'").Length < 1)
                                {
                                    iFCol = iFCol + 1;
                                    DataRow oDr1;
                                    oDr1 = oDsFields.Tables[0].NewRow();
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.CHAR_ID.ToString()] =
                                        oDsFields.Tables[3].Rows[i]["CHAR_ID"];
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.DEFAULT_VALUE.ToString()] =
                                        oDsFields.Tables[3].Rows[i]["DEFAULT_VALUE"];
                                    if (oDsFields.Tables[3].Columns.Contains("DEFAULT_VALUE_INTERNAL"))
                                        oDr1[frmTaskDetails.UICustomizationDSColumns.DEFAULT_VALUE_INTERNAL.ToString()] =
                                            oDsFields.Tables[3].Rows[i]["DEFAULT_VALUE_INTERNAL"];
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()] =
                                        oDsFields.Tables[3].Rows[i]["CHAR_NAME"];
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString()] =
                                        oDsFields.Tables[3].Rows[i]["FIELD_NAME"];
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()] =
                                        WMsg.MsgManager.GetCaptions("M_547");
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.IS_MANDATORY.ToString()] =
                                        oDsFields.Tables[3].Rows[i]["IS_MANDATORY"];
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.SL_NO.ToString()] = iFCol;
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.IS_PERSONALIZE.ToString()] = 0;
                                    oDr1[frmTaskDetails.UICustomizationDSColumns.VIEW_ID.ToString()] = iVal;
                                    oDsFields.Tables[0].Rows.Add(oDr1);
                                }
                            }
                        }
                    }

                    #endregion

                    // The table is removed only when it had rows. After removal the sSQLs[4]
                    // result, if any, sits at index 3.
                    oDsFields.Tables.RemoveAt(3); //Pops the custom fields from the dataset.

                }

                #region Auto-Selection for Different views

                // Stays 0 unless table 0 supplies a view or a 'Task-Default' view is listed.
                int iViewIDDefault = 0;
                // When the field query returned rows, their first VIEW_ID becomes the view.
                // TryParse leaves 0 if the value is not an integer.
                if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsFields.Tables[0].Rows[0]["VIEW_ID"].ToString(),
                        out iViewIDDefault);
                    iViewId = iViewIDDefault;
                }
                else
                {
                    // Table 0 is empty here. This branch indexes oDsFields.Tables[1] directly, so
                    // a null DataSet or one with fewer tables throws and ends in the catch.
                    if (
                        oDsFields.Tables[1].Select(
                            "VIEW_NAME = 'Task-Default'")
                            .Length != 0)
                    {
                        // The first 'Task-Default' row from the view list supplies the fallback
                        // id.
                        int.TryParse(
                            oDsFields.Tables[1].Select(
                                    "VIEW_NAME = 'Task-Default'")[0]["VIEW_ID"]
                                .ToString(),
                            out iViewIDDefault);
                    }
                    // A view id still at -2 after the batch takes the fallback id.
                    if (iViewId == -2) //Tampering had happened
                    {
                        iViewId = iViewIDDefault;
                    }
                    // Table 0 is empty in this branch, so the test comes down to table 2 existing,
                    // and default fields are then filled in from it.
                    if (oDsFields != null && oDsFields.Tables.Count > 2 && (oDsFields.Tables[0].Rows.Count < 1 || iViewIDDefault == iViewId))
                    {
                        iViewId = iViewIDDefault;
                        // Several documents: every master row, including the characteristics
                        // appended in the first pass, becomes a field in table 0.
                        if (bMultiple)
                        {
                            /// When multitask, we dont need for default fields to be populated, as its the default fields
                            /// we are going to show.
                            oDsFields.Tables[0].Rows.Clear();
                            for (int i = 0; i < oDsFields.Tables[2].Rows.Count; i++)
                            {
                                var dr = oDsFields.Tables[0].NewRow();
                                for (int j = 0; j < oDsFields.Tables[0].Columns.Count; j++)
                                {
                                    // Columns are matched by index and caption. When table 0
                                    // carries the ten field-query columns, the first nine
                                    // positions line up with table 2. At index 9, table 2 has
                                    // DEFAULT_DISPLAY where table 0 has IS_PERSONALIZE, so that
                                    // column is not copied.
                                    if (oDsFields.Tables[0].Columns[j].Caption ==
                                        oDsFields.Tables[2].Columns[j].Caption)
                                        dr[j] = oDsFields.Tables[2].Rows[i][j];
                                }
                                // VIEW_ID is then overwritten with the fallback id, replacing the
                                // 0 copied from table 2.
                                dr["VIEW_ID"] = iViewIDDefault;
                                oDsFields.Tables[0].Rows.Add(dr);
                            }
                        }
                        else
                        {
                            // Single document: only master rows flagged DEFAULT_DISPLAY '1' are
                            // copied, and these include every characteristic appended in the first
                            // pass. With none flagged, table 0 stays empty.
                            if (
                            oDsFields.Tables[2].Select(
                                    "DEFAULT_DISPLAY = '1'")
                                .Length != 0)
                            {
                                oDsFields.Tables[0].Rows.Clear();
                                // The filter is re-run on each pass. Its count stays fixed because
                                // only table 0 changes inside the loop.
                                for (int i = 0;
                                    i < oDsFields.Tables[2].Select("DEFAULT_DISPLAY = '1'").Length;
                                    i++)
                                {
                                    var dr = oDsFields.Tables[0].NewRow();
                                    for (int j = 0; j < oDsFields.Tables[0].Columns.Count; j++)
                                    {
                                        if (oDsFields.Tables[0].Columns[j].Caption ==
                                            oDsFields.Tables[2].Columns[j].Caption)
                                            dr[j] =
                                                oDsFields.Tables[2].Select("DEFAULT_DISPLAY = '1'")[i][j];
                                    }
                                    dr["VIEW_ID"] = iViewIDDefault;
                                    oDsFields.Tables[0].Rows.Add(dr);
                                }
                                
                            }

                        }
                        
                    }

                }

                #endregion

                /// We create a clone of the dataset as the mandatory properties code appends another Dataset for Mandatory Parameters.
                /// This is being caused as an Object is being passed in the above code, is modified over there.
                /// Hence we back it up here before the original code.
                DataSet odsCloned = new DataSet();
                odsCloned = oDsFields.Copy();

                // Part fields are dropped from both the shown fields and the master list unless
                // IntegrateBOM and IntegratePart both equal 1.
                if (oTools.IntegrateBOM != 1 || oTools.IntegratePart != 1)
                {
                    // Each check removes only the first row with that FIELD_NAME.
                    if (oDsFields.Tables[0].Select("FIELD_NAME = 'PART_GENEALOGY_STRING'").Length != 0)
                        oDsFields.Tables[0].Rows.Remove(
                            oDsFields.Tables[0].Select("FIELD_NAME = 'PART_GENEALOGY_STRING'")[0]);
                    if (oDsFields.Tables[0].Select("FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'").Length != 0)
                        oDsFields.Tables[0].Rows.Remove(
                            oDsFields.Tables[0].Select("FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'")[0]);
                    if (oDsFields.Tables[0].Select("FIELD_NAME = 'PART_NO'").Length != 0)
                        oDsFields.Tables[0].Rows.Remove(
                            oDsFields.Tables[0].Select("FIELD_NAME = 'PART_NO'")[0]);
                    if (oDsFields.Tables[0].Select("FIELD_NAME = 'PART_DESCR'").Length != 0)
                        oDsFields.Tables[0].Rows.Remove(
                            oDsFields.Tables[0].Select("FIELD_NAME = 'PART_DESCR'")[0]);



                    // The same four names are removed from table 2 so the master list matches
                    // table 0.
                    if (oDsFields.Tables[2].Select("FIELD_NAME = 'PART_GENEALOGY_STRING'").Length != 0)
                        oDsFields.Tables[2].Rows.Remove(
                            oDsFields.Tables[2].Select("FIELD_NAME = 'PART_GENEALOGY_STRING'")[0]);
                    if (oDsFields.Tables[2].Select("FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'").Length != 0)
                        oDsFields.Tables[2].Rows.Remove(
                            oDsFields.Tables[2].Select("FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'")[0]);
                    if (oDsFields.Tables[2].Select("FIELD_NAME = 'PART_NO'").Length != 0)
                        oDsFields.Tables[2].Rows.Remove(
                            oDsFields.Tables[2].Select("FIELD_NAME = 'PART_NO'")[0]);
                    if (oDsFields.Tables[2].Select("FIELD_NAME = 'PART_DESCR'").Length != 0)
                        oDsFields.Tables[2].Rows.Remove(
                            oDsFields.Tables[2].Select("FIELD_NAME = 'PART_DESCR'")[0]);
                }
                /// for the tasks , under the chars 
                /// for all chars we check if they are mandatory and then select them and mark them visible.
                /// for all mandatory char , we check if they already exists in the table , and make them visible.
                /// 
                if (iCustomizationUI == 4)
                {

                    // This reconciliation runs only for customization object 4. Field<int> needs
                    // CHAR_ID and IS_MANDATORY to hold non-null integers; anything else throws and
                    // ends in the catch. Master fields carry CHAR_ID -1, so the > 0 test keeps
                    // only characteristics known to table 2, including those appended from table
                    // 3.
                    int[] iAllCharIds = (from Row in oDsFields.Tables[2].AsEnumerable()
                                         where Row.Field<int>("CHAR_ID") > 0
                                         select Row.Field<int>("CHAR_ID")).ToArray();

                    /// remove the custom fields that are not there in the custom class.
                    var oStaleCharRows = oDsFields.Tables[0].AsEnumerable()
                        .Where(Row => Row.Field<int>("CHAR_ID") > 0 && !iAllCharIds.Contains(Row.Field<int>("CHAR_ID")));
                    // ToArray takes a snapshot of the lazy query before rows are removed, because
                    // removing rows while the query is still enumerating the same table would
                    // break the enumeration.
                    foreach (var row in oStaleCharRows.ToArray()) oDsFields.Tables[0].Rows.Remove(row);

                    // Characteristics that table 0 already shows as mandatory.
                    int[] iMandatoryShown = (from Row in oDsFields.Tables[0].AsEnumerable()
                                             where Row.Field<int>("CHAR_ID") > 0 && Row.Field<int>("IS_MANDATORY") == 1
                                             select Row.Field<int>("CHAR_ID")).ToArray();

                    // Mandatory master characteristics not shown as mandatory in table 0, whether
                    // absent or present with IS_MANDATORY 0.
                    var oMissingMandatoryRows = oDsFields.Tables[2].AsEnumerable()
                        .Where(Row => Row.Field<int>("CHAR_ID") > 0 && Row.Field<int>("IS_MANDATORY") == 1 &&
                                      !iMandatoryShown.Contains(Row.Field<int>("CHAR_ID")));



                    // The counter restarts from table 0's row count after stale rows were removed.
                    iFCol = oDsFields.Tables[0].Rows.Count;
                    foreach (var row in oMissingMandatoryRows.ToArray())
                    {
                        // Absent from table 0: the master row is imported with the next SL_NO.
                        // With 10 rows in table 0, the first one gets 11.
                        if (
                           oDsFields.Tables[0].Select(
                                   "CHAR_ID = '" +
                                   row["CHAR_ID"].ToString().
                                       Trim() + "'")
                               .Length < 1)
                        {
                            iFCol = iFCol + 1;
                            // This writes SL_NO onto the table 2 row itself, and ImportRow then
                            // copies that row's values into table 0.
                            row["SL_NO"] = iFCol;
                            oDsFields.Tables[0].ImportRow(row);
                        }
                        else
                        {
                            // Present but not mandatory: its SL_NO is read so the replacement
                            // keeps the same place. For example, SL_NO 6 stays 6.
                            int.TryParse(oDsFields.Tables[0].Select(
                                    "CHAR_ID = '" +
                                    row["CHAR_ID"].ToString().
                                        Trim() + "'")[0]["SL_NO"].ToString().Trim(), out iSlNo);
                            // A blank or non-positive SL_NO, which TryParse turns into 0 for
                            // blanks, gets the next number instead.
                            if (iSlNo > 0) row["SL_NO"] = iSlNo;
                            else
                            {
                                iFCol = iFCol + 1;
                                row["SL_NO"] = iFCol;
                            }

                            // The first matching row is removed and the master row imported in its
                            // place, so the shown field takes the mandatory flag and other values
                            // from the master list.
                            oDsFields.Tables[0].Rows.Remove(
                                oDsFields.Tables[0].Select(
                                    "CHAR_ID = '" +
                                    row["CHAR_ID"].ToString().Trim() + "'")[0]);
                            oDsFields.Tables[0].ImportRow(row);
                        }
                    }

                    // Recomputed after the replacements so the check below sees the final
                    // mandatory set in table 0.
                    int[] iMandatoryShownCheck = (from Row in oDsFields.Tables[0].AsEnumerable()
                                                  where Row.Field<int>("CHAR_ID") > 0 && Row.Field<int>("IS_MANDATORY") == 1
                                                  select Row.Field<int>("CHAR_ID")).ToArray();

                    // Characteristics the master list marks as not mandatory but table 0 shows as
                    // mandatory.
                    var oNoLongerMandatoryRows = oDsFields.Tables[2].AsEnumerable()
                        .Where(Row => Row.Field<int>("CHAR_ID") > 0 && Row.Field<int>("IS_MANDATORY") == 0 &&
                                      iMandatoryShownCheck.Contains(Row.Field<int>("CHAR_ID")));

                    foreach (var row in oNoLongerMandatoryRows.ToArray())
                    {
                        if (
                            oDsFields.Tables[0].Select(
                                    "CHAR_ID = '" +
                                    row["CHAR_ID"].ToString().
                                        Trim() + "'")
                                .Length != 0)
                        {
                            // Only the flag on the first matching row is cleared; the row stays
                            // among the shown fields.
                            oDsFields.Tables[0].Select(
                                   "CHAR_ID = '" +
                                   row["CHAR_ID"].ToString().
                                       Trim() + "'")[0]["IS_MANDATORY"] = 0;

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception ends here as -1 with its message in sErr. oDsFields keeps whatever
                // changes were made before the exception.
                iRetVal = -1;
                sErr = Ex.Message;
            }
            // On success this is GetData's non-negative result.
            return iRetVal;
        }
    }
}
