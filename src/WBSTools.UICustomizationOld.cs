/*
 * Loads the field layout for a UI form, together with the reference data needed to rebuild or
 * adjust that layout. One SQL batch picks a single layout source: the login's personalised fields,
 * a stored view, or the object's field master. It returns those rows as table 0. The same GetData
 * call also returns the selectable views, the full master field list, custom characteristic
 * details and, for object 5, that object's stored fields. The code then edits the tables in place:
 * it merges characteristics into the master list, fills an empty layout from that list, hides part
 * fields when BOM or part integration is off, and for object 4 makes the characteristics follow
 * the master list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace WorkBreakdown
{
	public partial class WBSTools
	{
		/// <summary>
		/// Returns GetData's value when the queries succeed, and -1 otherwise with the message in
		/// sErr. oDsFields is replaced by the query results and then edited in place. For iViewId,
		/// -2 asks the code to resolve the view itself, -1 asks for the login's personalised
		/// layout, a positive id asks for that stored view, and zero goes to the field master.
		/// </summary>
		public int GetUICustomizationDetailsOld( int iCustomizationUI, ref int iGenoKey, int iViewId, bool bMultiple,
			ref DataSet oDsFields, ref string sErr )
		{
			// Stays -1 unless GetData runs, so an exception raised before the queries also yields
			// -1.
			int iRet = -1;
			// Five query slots. Slot 4 is filled only for object 5 with a positive key; otherwise
			// it stays null when the array is passed to GetData.
			string[] saSQL = new string[5];
			StringBuilder sbSQL = new StringBuilder();
			// Running SL_NO counter for appended rows; each use restarts it from table 0's current
			// row count.
			int iRowCount = -1;
			// Receives an existing SL_NO in the object-4 step. TryParse leaves 0 on failure, and 0
			// forces a new number.
			int iSlNo = -1;
			string sFieldDescColumn = string.Empty;
			string sGroupDescColumn = string.Empty;
			DataSet oDsTmp = new DataSet();

			try
			{
				// -2 means the view is resolved first. A per-login cache row takes precedence over
				// the object's stored selected view.
				if( iViewId == -2 )
				{
					string[] saTmpSql = new string[]
					{
						"*,SELECT VIEW_ID FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY =  N'" + iGenoKey +
						"' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND LOGIN_NAME =  N'" +
						oTools.CompileSQL( oTools.LoginName ) + "'",
						"*,SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS OGF   WHERE  OGF.GENO_KEY = " + iGenoKey +
						" AND OGF.CUSTOMIZE_OBJECT =" + iCustomizationUI + "  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1  "
					};
					// Table 0 receives the login's cache rows, and table 1 the views marked as
					// selected that have displayed fields.
					oTools.GetData( oTools.Native, saTmpSql, ref oDsTmp, ref sErr );

					// With no tables at all the view becomes 0, which sends the batch below to the
					// field master.
					if( oDsTmp == null || oDsTmp.Tables.Count == 0 )
					{
						iViewId = 0;
					} else if( oDsTmp != null && oDsTmp.Tables.Count > 0 && oDsTmp.Tables[ 0 ].Rows.Count > 0 )
					{
						// Any cache row for this login leaves the id at -2 in single mode, so the
						// query below reads the cached view and its personalise flag; in multiple
						// mode the personalised path is used, keyed on -1.
						if( bMultiple )
							iViewId = -1;
					} else if( oDsTmp.Tables.Count > 1 && oDsTmp.Tables[ 1 ].Rows.Count > 0 )
					{
						// No cache row, so the first selected view id becomes the explicit view;
						// if it is positive, the stored-view branch below handles it.
						iViewId = oTools.ConvertToInt( oDsTmp.Tables[ 1 ].Rows[ 0 ][ "VIEW_ID" ].ToString() );
					} else
						iViewId = 0;
				}

				// Chooses the localised description columns spliced into the queries below.
				// ToUpper makes the match case-insensitive, so "zh" reads FIELD_DESCRIPTION_ZH_CN,
				// and any unlisted locale uses the base columns.
				switch( oTools.Locale.ToUpper() )
				{
					case "ES":
						sFieldDescColumn = "FIELD_DESCRIPTION_ES";
						sGroupDescColumn = "GROUP_DESCRIPTION_ES";
						break;
					case "JA":
						sFieldDescColumn = "FIELD_DESCRIPTION_JA";
						sGroupDescColumn = "GROUP_DESCRIPTION_JA";
						break;
					case "RU":
						sFieldDescColumn = "FIELD_DESCRIPTION_RU";
						sGroupDescColumn = "GROUP_DESCRIPTION_RU";
						break;
					case "PT":
						sFieldDescColumn = "FIELD_DESCRIPTION_PT";
						sGroupDescColumn = "GROUP_DESCRIPTION_PT";
						break;
					case "DE":
						sFieldDescColumn = "FIELD_DESCRIPTION_DE";
						sGroupDescColumn = "GROUP_DESCRIPTION_DE";
						break;
					case "FR":
						sFieldDescColumn = "FIELD_DESCRIPTION_FR";
						sGroupDescColumn = "GROUP_DESCRIPTION_FR";
						break;
					case "HI":
						sFieldDescColumn = "FIELD_DESCRIPTION_HI";
						sGroupDescColumn = "GROUP_DESCRIPTION_HI";
						break;
					case "ZH":
						sFieldDescColumn = "FIELD_DESCRIPTION_ZH_CN";
						sGroupDescColumn = "GROUP_DESCRIPTION_ZH_CN";
						break;
					default:
						sFieldDescColumn = "FIELD_DESCRIPTION";
						sGroupDescColumn = "GROUP_DESCRIPTION";
						break;
				}


				//check if ViewID exists if not get default
				sbSQL.Append( "*,DECLARE @VIEWID INT; " );
				// The batch keeps one flag per layout source, all starting at -1. The branch below
				// raises one of them to 1. Each source block further down either returns rows or
				// raises the next flag, so at most one of them produces a result set.
				sbSQL.Append( " DECLARE @IS_PERSONALIZE INT; " );
				sbSQL.Append( " DECLARE @OBJECT_GENO_FIELDS_PERSONALIZE INT; " );
				sbSQL.Append( " DECLARE @OBJECT_GENO_FIELDS INT; " );
				sbSQL.Append( " DECLARE @OBJECT_FIELD_MSTR INT; " );
				sbSQL.Append( " SET @OBJECT_GENO_FIELDS = -1; " );
				sbSQL.Append( " SET @OBJECT_GENO_FIELDS_PERSONALIZE = -1; " );
				sbSQL.Append( " SET @OBJECT_FIELD_MSTR = -1; " );
				sbSQL.Append( " SET @IS_PERSONALIZE = -1; " );
				sbSQL.Append( " SET @VIEWID = -1; " );

				// -1 in either mode, including -2 turned into -1 in multiple mode, goes straight
				// to the personalised source.
				if( iViewId == -1 )
				{
					sbSQL.Append( " SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1 " );
				} else if( iViewId < 0 && !bMultiple )
				{
					// Any other negative id in single mode reads the login's cache row when the
					// batch runs. Its view id becomes @VIEWID, and its personalise flag chooses
					// the personalised or the stored-view source. With no cache row, the
					// personalised source is tried with @VIEWID still at -1.
					sbSQL.Append(
						" IF EXISTS(SELECT GENO_KEY FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY =  N'" + iGenoKey +
						"' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND LOGIN_NAME =  N'" +
						oTools.CompileSQL( oTools.LoginName ) + "') " );
					sbSQL.Append( " BEGIN " );
					sbSQL.Append(
						" SELECT @VIEWID = VIEW_ID, @IS_PERSONALIZE = IS_PERSONALIZE FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY =  N'" +
						iGenoKey + "' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND LOGIN_NAME =  N'" +
						oTools.CompileSQL( oTools.LoginName ) + "' " );
					sbSQL.Append( " IF(@IS_PERSONALIZE = 1) " );
					sbSQL.Append( " BEGIN " );
					sbSQL.Append( " SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1 " );
					sbSQL.Append( " END " );
					sbSQL.Append( " ELSE " );
					sbSQL.Append( " BEGIN " );
					sbSQL.Append( " SET @OBJECT_GENO_FIELDS = 1 " );
					sbSQL.Append( " END " );
					sbSQL.Append( " END " );
					sbSQL.Append( " ELSE " );
					sbSQL.Append( " BEGIN " );
					sbSQL.Append( " SET @OBJECT_GENO_FIELDS_PERSONALIZE = 1 " );
					sbSQL.Append( " END " );
				} else if( iViewId > 0 )
				{
					// A positive id is pinned into @VIEWID and read from the stored views.
					sbSQL.Append( " SET @VIEWID = " + iViewId + "; " );
					sbSQL.Append( " SET @OBJECT_GENO_FIELDS = 1; " );
				} else
				{
					// Zero, and negative ids other than -1 in multiple mode, go straight to the
					// field master.
					sbSQL.Append( " SET @OBJECT_FIELD_MSTR = 1; " );
				}



				//1: get personalized UI data
				sbSQL.Append( " IF(@OBJECT_GENO_FIELDS_PERSONALIZE <> -1) " );
				// The ELSE further down pairs with this EXISTS test, not with the flag test above
				// it. So the hand-over to the stored views happens only when this source was
				// chosen but has no rows for the login.
				sbSQL.Append( " IF (EXISTS(SELECT GENO_KEY " );
				sbSQL.Append(
					" FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY =  N'" + iGenoKey + "' AND CUSTOMIZE_OBJECT =  N'" +
					iCustomizationUI + "' AND LOGIN_NAME =  N'" + oTools.CompileSQL( oTools.LoginName ) +
					"' AND IS_SELECTED_VIEW = 1) " );
				sbSQL.Append(
					" or  EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY =  N'" + iGenoKey +
					"' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND LOGIN_NAME =  N'" +
					oTools.CompileSQL( oTools.LoginName ) + "' AND VIEW_ID = @VIEWID)) " );
				sbSQL.Append( " BEGIN " );
				// With no explicit view, the login's selected personalised view is read; otherwise
				// only the rows saved under @VIEWID are read.
				sbSQL.Append( " IF(@VIEWID<0) " );
				sbSQL.Append(
					" SELECT  OGFP.FIELD_NAME,ISNULL(OFM." + sFieldDescColumn +
					" ,CCM.CHAR_NAME ) AS FIELD_DESC,OGFP.IS_MANDATORY,OGFP.DEFAULT_VALUE,OGG." + sGroupDescColumn +
					" AS GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGFP.VIEW_ID,1 as IS_PERSONALIZE" );
				sbSQL.Append( " FROM OBJECT_GENO_FIELDS_PERSONALIZE OGFP " );
				sbSQL.Append(
					" LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGFP.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT =  N'" +
					iCustomizationUI + "'" );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OGFP.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append( " LEFT JOIN CUSTOM_CHAR_MSTR CCM ON OGFP.FIELD_NAME = CCM.FIELD_NAME " );
				sbSQL.Append( " WHERE OGFP.GENO_KEY =  N'" + iGenoKey + "' AND OGFP.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI +
							  "' AND LOGIN_NAME =  N'" + oTools.CompileSQL( oTools.LoginName ) +
							  "' AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1 ORDER BY SL_NO" );


				//2: get UI data from master views
				sbSQL.Append( " ELSE " );
				sbSQL.Append(
					" SELECT  OGFP.FIELD_NAME,ISNULL(OFM." + sFieldDescColumn +
					",CCM.CHAR_NAME ) AS FIELD_DESC,OGFP.IS_MANDATORY,OGFP.DEFAULT_VALUE,OGG." + sGroupDescColumn +
					" AS GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGFP.VIEW_ID,1 as IS_PERSONALIZE" );
				sbSQL.Append( " FROM OBJECT_GENO_FIELDS_PERSONALIZE OGFP " );
				sbSQL.Append(
					" LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGFP.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT =  N'" +
					iCustomizationUI + "'" );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OGFP.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append( " LEFT JOIN CUSTOM_CHAR_MSTR CCM ON OGFP.FIELD_NAME = CCM.FIELD_NAME " );
				sbSQL.Append( " WHERE OGFP.GENO_KEY =  N'" + iGenoKey + "' AND OGFP.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI +
							  "' AND LOGIN_NAME =  N'" + oTools.CompileSQL( oTools.LoginName ) +
							  "' AND DISPLAY = 1 AND OGFP.VIEW_ID = @VIEWID ORDER BY SL_NO" );

				sbSQL.Append( " END " );

				// The personalised source was chosen but is empty, so control passes to the stored
				// views.
				sbSQL.Append( " ELSE" );
				sbSQL.Append( " BEGIN" );
				sbSQL.Append( " SET @OBJECT_GENO_FIELDS = 1 " );
				sbSQL.Append( " END " );

				//1: get normal UI data
				sbSQL.Append( " IF(@OBJECT_GENO_FIELDS <> -1) " );
				// Same pattern for stored views, which have no LOGIN_NAME filter and so are shared
				// by all logins.
				sbSQL.Append(
					" IF (EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS WHERE GENO_KEY =  N'" + iGenoKey +
					"' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND IS_SELECTED_VIEW = 1) " );
				sbSQL.Append(
					" OR  EXISTS(SELECT GENO_KEY FROM OBJECT_GENO_FIELDS WHERE GENO_KEY =  N'" + iGenoKey +
					"' AND CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' AND VIEW_ID = @VIEWID)) " );
				sbSQL.Append( " BEGIN " );
				sbSQL.Append( " IF(@VIEWID<0) " );
				sbSQL.Append(
					" SELECT OGF.FIELD_NAME,ISNULL(OFM." + sFieldDescColumn + ",CCM.CHAR_NAME ) AS FIELD_DESC,OGF.IS_MANDATORY," );
				sbSQL.Append( " OGF.DEFAULT_VALUE,OGG." + sGroupDescColumn +
							  " AS GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE " );
				sbSQL.Append( " FROM OBJECT_GENO_FIELDS OGF " );
				sbSQL.Append(
					" LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT =  N'" +
					iCustomizationUI + "'" );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append( " LEFT JOIN CUSTOM_CHAR_MSTR CCM ON OGF.FIELD_NAME = CCM.FIELD_NAME " );
				sbSQL.Append( " WHERE OGF.GENO_KEY =  N'" + iGenoKey + "' AND OGF.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI +
							  "'  AND DISPLAY = 1 AND IS_SELECTED_VIEW = 1 " );

				//To get Custom Details for Custom Objects
				sbSQL.Append( " UNION   " );
				// Adds mandatory custom characteristics of the classes linked to this object type
				// that are not already stored as custom fields. They go into a fixed 'Custom
				// Details' group with SL_NO 99 and the current @VIEWID.
				sbSQL.Append(
					" SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY,  '' as DEFAULT_VALUE, 'Custom Details' AS GROUP_NAME " );
				sbSQL.Append(
					" ,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID  ,0 AS IS_PERSONALIZE     " );
				sbSQL.Append( " FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL   " );
				sbSQL.Append( " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID   " );
				sbSQL.Append( " INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID  " );
				sbSQL.Append( " WHERE OBJ_TYPE_ID=" + iGenoKey + "  AND CCCM.IS_MANDATORY=1 AND NOT EXISTS (  " );
				sbSQL.Append( " SELECT * FROM OBJECT_GENO_FIELDS WHERE  IS_CUSTOM=1 AND GENO_KEY = " + iGenoKey + " AND  " );
				sbSQL.Append(
					" CUSTOMIZE_OBJECT = " + iCustomizationUI + " AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME )    " );
				// This second arm excludes only characteristics whose stored field is displayed.
				// UNION drops rows that are identical in both arms, so a characteristic matched by
				// both appears once.
				sbSQL.Append( " UNION   " );
				sbSQL.Append(
					" SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY,  '' as DEFAULT_VALUE, 'Custom Details' AS GROUP_NAME " );
				sbSQL.Append(
					" ,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID  ,0 AS IS_PERSONALIZE     " );
				sbSQL.Append( " FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL   " );
				sbSQL.Append( " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID   " );
				sbSQL.Append( " INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID  " );
				sbSQL.Append( " WHERE OBJ_TYPE_ID=" + iGenoKey +
							  "  AND CCCM.IS_MANDATORY=1 AND NOT EXISTS (  " ); //CUSTOM FIELDS SELECTED FOR PERSONALISED 
				sbSQL.Append( " SELECT * FROM OBJECT_GENO_FIELDS " );
				sbSQL.Append( " WHERE  IS_CUSTOM=1 AND GENO_KEY = " + iGenoKey + " AND " );
				sbSQL.Append( " CUSTOMIZE_OBJECT = " + iCustomizationUI + " AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME " );
				sbSQL.Append( " AND DISPLAY = 1 )    " );
				// This ORDER BY sorts the whole union, not just the last arm.
				sbSQL.Append( "  ORDER BY SL_NO " );

				// An explicit @VIEWID reads only that view's fields. Its characteristic arms
				// exclude only fields stored under the same view.
				sbSQL.Append( " ELSE " );
				sbSQL.Append(
					" SELECT  OGF.FIELD_NAME,ISNULL(OFM." + sFieldDescColumn + ",CCM.CHAR_NAME ) AS FIELD_DESC,OGF.IS_MANDATORY," );
				sbSQL.Append( " OGF.DEFAULT_VALUE,OGG." + sGroupDescColumn +
							  " AS GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE " );
				sbSQL.Append( " FROM OBJECT_GENO_FIELDS OGF " );
				sbSQL.Append(
					" LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT =  N'" +
					iCustomizationUI + "'" );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append( " LEFT JOIN CUSTOM_CHAR_MSTR CCM ON OGF.FIELD_NAME = CCM.FIELD_NAME " );
				sbSQL.Append( " WHERE OGF.GENO_KEY =  N'" + iGenoKey + "' AND OGF.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI +
							  "'  AND DISPLAY = 1 AND OGF.VIEW_ID = @VIEWID " );

				//To get Custom Details for Custom Objects
				sbSQL.Append( " UNION " );
				sbSQL.Append( " SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY, " );
				sbSQL.Append(
					" '' as DEFAULT_VALUE, 'Custom Details' AS GROUP_NAME,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID " );
				sbSQL.Append( " ,0 AS IS_PERSONALIZE   " );
				sbSQL.Append( " FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL " );
				sbSQL.Append( " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID " );
				sbSQL.Append( " INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID " );
				sbSQL.Append( " WHERE OBJ_TYPE_ID=" + iGenoKey + "  and CCCM.IS_MANDATORY=1 and not exists ( " );
				sbSQL.Append( "     SELECT * FROM OBJECT_GENO_FIELDS   " );
				sbSQL.Append( "     WHERE VIEW_ID=@VIEWID AND IS_CUSTOM=1 AND GENO_KEY = " + iGenoKey + " AND CUSTOMIZE_OBJECT = " +
							  iCustomizationUI + "  " );
				sbSQL.Append( "     AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME) " );

				sbSQL.Append( " UNION " );
				sbSQL.Append( " SELECT CCM.FIELD_NAME, CCM.CHAR_NAME  FIELD_DESC, CCCM.IS_MANDATORY, " );
				sbSQL.Append( " '' as DEFAULT_VALUE, 'Custom Details' AS GROUP_NAME,99 AS SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,@VIEWID AS VIEW_ID " );
				sbSQL.Append( " ,0 AS IS_PERSONALIZE   " );
				sbSQL.Append( " FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL " );
				sbSQL.Append( " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID " );
				sbSQL.Append( " INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = CCCM.CHAR_ID " );
				sbSQL.Append( " WHERE OBJ_TYPE_ID=" + iGenoKey + "  and CCCM.IS_MANDATORY=1 and not exists ( " );
				sbSQL.Append( "     SELECT * FROM OBJECT_GENO_FIELDS   " );
				sbSQL.Append( "     WHERE VIEW_ID=@VIEWID AND IS_CUSTOM=1 AND GENO_KEY = " + iGenoKey + " AND CUSTOMIZE_OBJECT = " +
							  iCustomizationUI + "  " );
				sbSQL.Append( "     AND OBJECT_GENO_FIELDS.FIELD_NAME=CCM.FIELD_NAME AND DISPLAY = 1) " );
				sbSQL.Append( "  ORDER BY SL_NO " );

				sbSQL.Append( " END " );

				// The stored views were chosen but are empty, so control passes to the field
				// master.
				sbSQL.Append( " ELSE " );
				sbSQL.Append( " BEGIN " );
				sbSQL.Append( " SET @OBJECT_FIELD_MSTR = 1 " );
				sbSQL.Append( " END " );

				//get UI data from master object UI customisation
				sbSQL.Append( " IF(@OBJECT_FIELD_MSTR <> -1) " );
				// The existence test checks the requested object, but the SELECT filters OFM on
				// CUSTOMIZE_OBJECT '-999'. When that yields no rows, table 0 is empty and the
				// default-filling step below rebuilds it from table 2.
				sbSQL.Append(
					" IF EXISTS(SELECT * FROM OBJECT_FIELD_MSTR WHERE CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "' ) " );
				sbSQL.Append( " BEGIN " );
				sbSQL.Append(
					" SELECT OFM.FIELD_NAME,OFM." + sFieldDescColumn + " AS FIELD_DESC,OFM.IS_MANDATORY,'' AS DEFAULT_VALUE,OGG." +
					sGroupDescColumn + " AS GROUP_NAME, '' AS SL_NO,-1 AS CHAR_ID,0 as VIEW_ID,0 as IS_PERSONALIZE  " );
				sbSQL.Append( " FROM OBJECT_FIELD_MSTR OFM " );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append( "     WHERE OFM.CUSTOMIZE_OBJECT = '-999'" );
				sbSQL.Append( " END " );

				saSQL[ 0 ] = sbSQL.ToString();

				//Get available views
				sbSQL = new StringBuilder();
				// Lists the views to offer: stored views that have fields for this object, the
				// login's personalised view under the fixed name 'Personalised View', and the view
				// named 'Task-Default'. The default-filling step looks up 'Task-Default' by that
				// name.
				sbSQL.Append( "*,SELECT DISTINCT GV.VIEW_ID, " );
				sbSQL.Append( "VIEW_NAME, " );
				sbSQL.Append( "IS_BASIC, " );
				sbSQL.Append( "0 AS IS_PERSONALIZED " );
				sbSQL.Append( "FROM   OBJECT_GENO_VIEWS GV " );
				sbSQL.Append( "INNER JOIN OBJECT_GENO_FIELDS GF " );
				sbSQL.Append( "ON GV.VIEW_ID = GF.VIEW_ID " );
				sbSQL.Append( "WHERE  GF.GENO_KEY = " + iGenoKey );
				sbSQL.Append( "AND GF.CUSTOMIZE_OBJECT = " + iCustomizationUI );
				sbSQL.Append( " UNION " );
				sbSQL.Append(
					" SELECT DISTINCT VIEW_ID,'Personalised View' AS VIEW_NAME, 0 AS IS_BASIC,1 AS IS_PERSONALIZED  " );
				sbSQL.Append( " FROM OBJECT_GENO_FIELDS_PERSONALIZE  " );
				sbSQL.Append( " WHERE GENO_KEY = " + iGenoKey );
				sbSQL.Append( " AND CUSTOMIZE_OBJECT = " + iCustomizationUI );
				sbSQL.Append( " AND IS_SELECTED_VIEW = 1" );
				sbSQL.Append( " AND LOGIN_NAME =  N'" + oTools.CompileSQL( oTools.LoginName ) + "'" );
				sbSQL.Append( " UNION " );
				sbSQL.Append( " SELECT VIEW_ID, VIEW_NAME, IS_BASIC, 0 AS IS_PERSONALIZED  " );
				sbSQL.Append( " FROM OBJECT_GENO_VIEWS WHERE VIEW_NAME = 'Task-Default'" );
				saSQL[ 1 ] = sbSQL.ToString();

				sbSQL = new StringBuilder();
				// Full master field list for the object, including DEFAULT_DISPLAY. It becomes
				// table 2, the reference list for every later step.
				sbSQL.Append( "*,SELECT OFM.FIELD_NAME,OFM." + sFieldDescColumn + " AS FIELD_DESC," +
							  "OFM.IS_MANDATORY,'' AS DEFAULT_VALUE,OGG." + sGroupDescColumn + " AS GROUP_NAME," );
				// TASK_NAME gets 0 and every other field ties at 1, so TASK_NAME sorts first
				// within its group.
				sbSQL.Append(
					" CASE FIELD_NAME WHEN 'TASK_NAME' THEN CAST('0' AS INT) ELSE CAST('1' AS INT) END AS SL_NO, " );
				sbSQL.Append( "-1 AS CHAR_ID,0 as VIEW_ID,OFM.DEFAULT_DISPLAY,0 as IS_PERSONALIZE " );
				sbSQL.Append( " FROM OBJECT_FIELD_MSTR OFM " );
				sbSQL.Append( " INNER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID = OGG.GROUP_ID " );
				sbSQL.Append(
					" WHERE OFM.CUSTOMIZE_OBJECT =  N'" + iCustomizationUI + "'  ORDER BY OFM.GROUP_ID, SL_NO ASC" );
				saSQL[ 2 ] = sbSQL.ToString();

				sbSQL = new StringBuilder();
				sbSQL.Append( "*, " );
				// Calls the stored procedure with the geno key, 1 and the login. Its result,
				// expected as table 3, is merged into table 2 below.
				sbSQL.Append( "GET_CUSTOM_CHAR_DETAILS " + iGenoKey + " ," + 1 + ", N'" +
							  oTools.CompileSQL( oTools.LoginName ) + "'" );
				saSQL[ 3 ] = sbSQL.ToString();

				//NEW FOR GATING - Task Checklist - TASK_CHECKLIST_ID is mandatory field
				if( iGenoKey > 0 && iCustomizationUI == 5 )
				{
					// For object 5 with a positive key, this also fetches that object's displayed
					// stored fields across all views, using only the base-language columns.
					sbSQL = new StringBuilder();
					sbSQL.Append( "*,  " );
					sbSQL.Append(
						" SELECT  OGF.FIELD_NAME,ISNULL(OFM.FIELD_DESCRIPTION,CCM.CHAR_NAME ) AS FIELD_DESC,OGF.IS_MANDATORY," );
					sbSQL.Append(
						" OGF.DEFAULT_VALUE,OGG.GROUP_DESCRIPTION AS GROUP_NAME,SL_NO,ISNULL(CCM.CHAR_ID,-1) AS CHAR_ID,OGF.VIEW_ID,0 as IS_PERSONALIZE  " );
					sbSQL.Append(
						" FROM OBJECT_GENO_FIELDS OGF  LEFT JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT = 5 " );
					sbSQL.Append(
						" INNER JOIN OBJECT_GENO_GROUP OGG ON OGF.GROUP_ID = OGG.GROUP_ID  LEFT JOIN CUSTOM_CHAR_MSTR CCM ON OGF.FIELD_NAME = CCM.FIELD_NAME " );
					sbSQL.Append( " WHERE OGF.GENO_KEY = " + iGenoKey +
								  " AND OGF.CUSTOMIZE_OBJECT = 5  AND DISPLAY = 1 ORDER BY SL_NO   " );
					saSQL[ 4 ] = sbSQL.ToString();
				}

				//*********************end query
				iRet = oTools.GetData( oTools.Native, saSQL, ref oDsFields, ref sErr );

				// A failure is rethrown with the same message, so the catch below sets iRet to -1
				// and sErr keeps the text.
				if( iRet < 0 )
				{
					throw new Exception( sErr );
				}


				//To merge result of GET_CUSTOM_CHAR_DETAILS with CustomUI
				//To get Custom Details for Custom Objects - Custom Objects results of GET_CUSTOM_CHAR_DETAILS will be in Table[3]
				if( oDsFields != null && oDsFields.Tables.Count > 3 && oDsFields.Tables[ 2 ].Rows.Count > 0 &&
					oDsFields.Tables[ 3 ].Rows.Count > 0 )
				{
					// The procedure's characteristic rows are merged into the master list only
					// when both tables have rows. SL_NO continues after table 0's count: with 10
					// layout rows and 3 characteristics, they get 11, 12 and 13.
					iRowCount = oDsFields.Tables[ 0 ].Rows.Count;
					for( int i = 0; i < oDsFields.Tables[ 3 ].Rows.Count; i++ )
					{
						iRowCount++;
						DataRow oRow = oDsFields.Tables[ 2 ].NewRow();
						oRow[ frmTaskDetails.UICustomizationDSColumns.CHAR_ID.ToString() ] =
							oDsFields.Tables[ 3 ].Rows[ i ][ "CHAR_ID" ];
						oRow[ frmTaskDetails.UICustomizationDSColumns.DEFAULT_VALUE.ToString() ] =
							oDsFields.Tables[ 3 ].Rows[ i ][ "DEFAULT_VALUE" ];
						oRow[ frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString() ] =
							oDsFields.Tables[ 3 ].Rows[ i ][ "CHAR_NAME" ];
						oRow[ frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() ] =
							oDsFields.Tables[ 3 ].Rows[ i ][ "FIELD_NAME" ];
						// The group name comes from caption M_547, not from the procedure row.
						oRow[ frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString() ] =
							WMsg.MsgManager.GetCaptions( "M_547" );
						oRow[ frmTaskDetails.UICustomizationDSColumns.IS_MANDATORY.ToString() ] =
							oDsFields.Tables[ 3 ].Rows[ i ][ "IS_MANDATORY" ];
						oRow[ frmTaskDetails.UICustomizationDSColumns.SL_NO.ToString() ] = iRowCount;
						oRow[ frmTaskDetails.UICustomizationDSColumns.IS_PERSONALIZE.ToString() ] = 0;
						// Merged rows are marked for default display, so the single-mode default
						// fill below includes them.
						oRow[ "DEFAULT_DISPLAY" ] = "1";
						oDsFields.Tables[ 2 ].Rows.Add( oRow );
					}

					// Removing table 3 shifts any later table down one index. When either table
					// was empty, this block is skipped and table 3 stays.
					oDsFields.Tables.RemoveAt( 3 );
				}


				#region Default_values_filling

				// The resolved view id is stamped on rows copied into table 0. It stays 0 if no
				// view id is found.
				int iDefaultViewId = 0;

				if( oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[ 0 ].Rows.Count > 0 )
				{
					// A non-empty layout is left as it is; only its first row's view id is read.
					Int32.TryParse( oDsFields.Tables[ 0 ].Rows[ 0 ][ "VIEW_ID" ].ToString(), out iDefaultViewId );
					iViewId = iDefaultViewId;
				} else
				{
					// An empty layout looks up the 'Task-Default' view id in table 1. If oDsFields
					// is null or has no second table, this line throws and the catch turns that
					// into -1.
					if( oDsFields.Tables[ 1 ].Select( "VIEW_NAME = 'Task-Default'" ).Length > 0 )
					{
						Int32.TryParse( oDsFields.Tables[ 1 ].Select( "VIEW_NAME = 'Task-Default'" )[ 0 ][ "VIEW_ID" ]
							.ToString(), out iDefaultViewId );
					}

					if( iViewId == -2 )
					{
						iViewId = iDefaultViewId;
					}

					// Table 0 is already empty in this branch, so the test passes whenever table 2
					// exists.
					if( oDsFields != null && oDsFields.Tables.Count > 2 &&
						( oDsFields.Tables[ 0 ].Rows.Count < 1 || iDefaultViewId == iViewId ) )
					{
						iViewId = iDefaultViewId;

						// Multiple mode copies every master field into the layout; single mode
						// copies only the fields marked DEFAULT_DISPLAY = '1'.
						if( bMultiple )
						{
							oDsFields.Tables[ 0 ].Rows.Clear();

							for( int i = 0; i < oDsFields.Tables[ 2 ].Rows.Count; i++ )
							{
								DataRow oRow = oDsFields.Tables[ 0 ].NewRow();

								for( int j = 0; j < oDsFields.Tables[ 0 ].Columns.Count; j++ )
								{
									// Columns are matched by position and copied only where
									// captions agree. With the columns the batch selects, table 0
									// has IS_PERSONALIZE at index 8 where table 2 has
									// DEFAULT_DISPLAY, so that column is left unset.
									if( oDsFields.Tables[ 0 ].Columns[ j ].Caption == oDsFields.Tables[ 2 ].Columns[ j ].Caption )
										oRow[ j ] = oDsFields.Tables[ 2 ].Rows[ i ][ j ];
								}

								oRow[ "VIEW_ID" ] = iDefaultViewId;
								oDsFields.Tables[ 0 ].Rows.Add( oRow );
							}
						} else
						{
							// If no master field is marked for default display, the empty layout
							// stays empty.
							if( oDsFields.Tables[ 2 ].Select( "DEFAULT_DISPLAY = '1'" ).Length > 0 )
							{
								oDsFields.Tables[ 0 ].Rows.Clear();
								for( int i = 0; i < oDsFields.Tables[ 2 ].Select( "DEFAULT_DISPLAY = '1'" ).Length; i++ )
								{
									DataRow oRow = oDsFields.Tables[ 0 ].NewRow();

									for( int j = 0; j < oDsFields.Tables[ 0 ].Columns.Count; j++ )
									{
										if( oDsFields.Tables[ 0 ].Columns[ j ].Caption == oDsFields.Tables[ 2 ].Columns[ j ].Caption )
											oRow[ j ] = oDsFields.Tables[ 2 ].Select( "DEFAULT_DISPLAY = '1'" )[ i ][ j ];
									}

									oRow[ "VIEW_ID" ] = iDefaultViewId;
									oDsFields.Tables[ 0 ].Rows.Add( oRow );
								}
							}
						}
					}
				}

				#endregion


				DataSet oDsFieldsTemp = new DataSet();
				oDsFieldsTemp = oDsFields.Copy();

				//
				//If BOM integration is off, SMS allows to create custom objects for which BOM columns need to be hidden.
				//


				if( oTools.IntegrateBOM != 1 || oTools.IntegratePart != 1 )
				{
					// Only the first row with each part-related name is removed. Removal happens
					// in both the layout and the master list, so neither offers these fields.
					if( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_GENEALOGY_STRING'" ).Length > 0 )
						oDsFields.Tables[ 0 ].Rows.Remove( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_GENEALOGY_STRING'" )[ 0 ] );

					if( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'" ).Length > 0 )
						oDsFields.Tables[ 0 ].Rows.Remove( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'" )[ 0 ] );

					if( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_NO'" ).Length > 0 )
						oDsFields.Tables[ 0 ].Rows.Remove( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_NO'" )[ 0 ] );

					if( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_DESCR'" ).Length > 0 )
						oDsFields.Tables[ 0 ].Rows.Remove( oDsFields.Tables[ 0 ].Select( "FIELD_NAME = 'PART_DESCR'" )[ 0 ] );


					//Remove columns from basic, for add

					if( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_GENEALOGY_STRING'" ).Length > 0 )
						oDsFields.Tables[ 2 ].Rows.Remove( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_GENEALOGY_STRING'" )[ 0 ] );

					if( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'" ).Length > 0 )
						oDsFields.Tables[ 2 ].Rows.Remove( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'SYS_PART_GENEALOGY_STRING'" )[ 0 ] );

					if( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_NO'" ).Length > 0 )
						oDsFields.Tables[ 2 ].Rows.Remove( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_NO'" )[ 0 ] );

					if( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_DESCR'" ).Length > 0 )
						oDsFields.Tables[ 2 ].Rows.Remove( oDsFields.Tables[ 2 ].Select( "FIELD_NAME = 'PART_DESCR'" )[ 0 ] );
				}

				//NEW FOR GATING - Task Checklist - TASK_CHECKLIST_ID is mandatory field
				if( iCustomizationUI == 4 ) //modify task
				{
					// The object-4 steps reconcile characteristic rows (CHAR_ID above 0) between
					// the layout in table 0 and the master list in table 2. The master list is
					// treated as authoritative.
					int[] iAllCharIds = ( from Row in oDsFields.Tables[ 2 ].AsEnumerable()
										  where Row.Field<int>( "CHAR_ID" ) > 0
										  select Row.Field<int>( "CHAR_ID" ) ).ToArray();

					// Layout characteristics missing from the master list are dropped. ToArray
					// builds the list first, so rows are not removed from the table while it is
					// being enumerated.
					var drMasterCharCollectionRemoveCustomUI = from Row in oDsFields.Tables[ 0 ].AsEnumerable()
															   where
															  Row.Field<int>( "CHAR_ID" ) > 0 &&
															  !iAllCharIds.Contains( Row.Field<int>( "CHAR_ID" ) )
															   select Row;

					foreach( DataRow dsRow in drMasterCharCollectionRemoveCustomUI.ToArray() )
					{
						oDsFields.Tables[ 0 ].Rows.Remove( dsRow );
					}

					// Characteristics the layout already shows as mandatory are skipped by the
					// next step.
					int[] iMandatoryShownCheck = ( from Row in oDsFields.Tables[ 0 ].AsEnumerable()
												   where Row.Field<int>( "CHAR_ID" ) > 0 && Row.Field<int>( "IS_MANDATORY" ) == 1
												   select Row.Field<int>( "CHAR_ID" ) ).ToArray();

					// Master characteristics that are mandatory but not shown as mandatory in the
					// layout must appear there as mandatory.
					var drMasterCharCollectionToBeVisible = from Row in oDsFields.Tables[ 2 ].AsEnumerable()
															where
															Row.Field<int>( "CHAR_ID" ) > 0 &&
															Row.Field<int>( "IS_MANDATORY" ) == 1 &&
															!iMandatoryShownCheck.Contains( Row.Field<int>( "CHAR_ID" ) )
															select Row;

					iRowCount = oDsFields.Tables[ 0 ].Rows.Count; ;
					foreach( DataRow dsRow in drMasterCharCollectionToBeVisible.ToArray() )
					{
						// If a characteristic is absent from the layout, the master row is
						// appended with the next SL_NO. If it is present but not mandatory, the
						// master row replaces it and keeps its SL_NO if positive, otherwise taking
						// the next one. With 12 layout rows, a missing one gets 13 and one at
						// position 7 keeps 7. SL_NO is written on the master row itself, so table
						// 2 changes too.
						if( oDsFields.Tables[ 0 ].Select( "CHAR_ID = '" + dsRow[ "CHAR_ID" ].ToString().Trim() + "'" ).Length < 1 )
						{
							iRowCount++;
							dsRow[ "SL_NO" ] = iRowCount;
							oDsFields.Tables[ 0 ].ImportRow( dsRow );
						} else
						{
							Int32.TryParse( oDsFields.Tables[ 0 ].Select( "CHAR_ID = '" + dsRow[ "CHAR_ID" ].ToString().Trim() + "'" )[ 0 ]
								[ "SL_NO" ].ToString().Trim(), out iSlNo );

							if( iSlNo > 0 )
								dsRow[ "SL_NO" ] = iSlNo;
							else
							{
								iRowCount++;
								dsRow[ "SL_NO" ] = iRowCount;
							}

							// The old layout row is removed before the master copy is imported, so
							// each characteristic appears once.
							oDsFields.Tables[ 0 ].Rows.Remove( oDsFields.Tables[ 0 ].Select( "CHAR_ID = '" + dsRow[ "CHAR_ID" ].ToString().Trim() +
																							"'" )[ 0 ] );
							oDsFields.Tables[ 0 ].ImportRow( dsRow );
						}
					}

					#region UncheckManadatroyCustomUIShown 

					// Recomputed after the imports, so it includes the rows just added.
					int[] iMandatoryShown = ( from Row in oDsFields.Tables[ 0 ].AsEnumerable()
											  where Row.Field<int>( "CHAR_ID" ) > 0 && Row.Field<int>( "IS_MANDATORY" ) == 1
											  select Row.Field<int>( "CHAR_ID" ) ).ToArray();

					// Master characteristics marked not mandatory whose layout row is mandatory
					// get the layout flag cleared, so the mandatory flag follows the master list.
					var drMasterCharCollectionToBeInvisible = from Row in oDsFields.Tables[ 2 ].AsEnumerable()
															  where
																Row.Field<int>( "CHAR_ID" ) > 0 &&
																Row.Field<int>( "IS_MANDATORY" ) == 0 &&
																iMandatoryShown.Contains( Row.Field<int>( "CHAR_ID" ) )
															  select Row;

					foreach( DataRow dsRow in drMasterCharCollectionToBeInvisible.ToArray() )
					{
						if( oDsFields.Tables[ 0 ].Select( "CHAR_ID = '" + dsRow[ "CHAR_ID" ].ToString().Trim() + "'" ).Length > 0 )
						{
							oDsFields.Tables[ 0 ].Select( "CHAR_ID = '" + dsRow[ "CHAR_ID" ].ToString().Trim() + "'" )[ 0 ][
								"IS_MANDATORY" ] = 0;
						}
					}

					#endregion
				}
			} catch( Exception ex )
			{
				// Any exception, including the rethrown query failure, ends here with its message
				// in sErr. Edits already made to oDsFields are kept.
				iRet = -1;
				sErr = ex.Message;
			}

			return iRet;
		}
	}
}
