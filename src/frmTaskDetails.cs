/*
 * Declares the state of a Windows Forms window built around task records. It holds integer
 * identifiers for a task and its parent, a block of public schedule dates, flags such as the
 * multiple-update and non-document switches, a task-details dataset and a shared Tools helper.
 * Beside these sit several hundred control fields, mostly DevExpress tab pages, grids, tree lists,
 * nav bar items and in-place repository editors, plus standard buttons, panels and context menus,
 * grouped into regions. No methods are declared here, so values move between these members only
 * when other code assigns them. Until then, value fields hold their language defaults and
 * reference fields hold null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using WSecurity;
using Shared;
using EPCBL;
using CheckList;
using WBizLogics;
using System.Net.Mail;
using System.Web.Services.Protocols;
using WMsg;
using Lassalle.Flow;
using ImportWizard;
using DevExpress.Utils.Menu;
using Transmittal;
using Services;
using DevExpress.XtraPivotGrid;
using DevExpress.Data.PivotGrid;
namespace WorkBreakdown
{
	/// <summary>
	/// Task  Details Window
	/// </summary>
	public partial class frmTaskDetails : System.Windows.Forms.Form
	{

		#region Listing Data Variables
		/// <summary>
		/// Global variable to store / hold the user selected Parent Task ID
		/// </summary>
		private int iParent_ID;

		/// <summary>
		/// Global variable to store / hold the user selected Slno related to the Parent Task ID 
		/// </summary>
		private int iSlNo;

		/// <summary>
		///  iSlno and iWBS_ID are identifiers of a task...
		/// </summary>
		private int iWBS_ID;

		/// <summary>
		/// Global variable to detect if this form is loaded from Correspondence - mail window
		/// </summary>
		private int iFromMail;

		/// <summary>
		/// Global variable which holds the order id - when the order issue and order receipt button is clicked
		/// </summary>
		private int iOrderId;

		/// <summary>
		/// Seventeen public DateTime fields share this one declaration. Each starts at
		/// default(DateTime), which is DateTime.MinValue. DateTime is a value type and cannot be
		/// null, so an unassigned date can only be recognised by comparing it with
		/// DateTime.MinValue. Because the fields are public, any code holding a reference to the
		/// form can read or overwrite them.
		/// </summary>
		public System.DateTime odttimePlanStartDate, odttimePlanFinishDate, odttimeEarlyStartDate, odttimeEarlyFinishDate, odttimeLateStartDate,
							 odttimeLateFinishDate, odttimeEarlyFinishRuleDate, odttimeLateFinishRuleDate, odttimePlanFinishDateADV,
							 odttimeForcastStartDate, odttimeForcastFinishDate, odttimeInternalStartDate, odttimeInternalFinishDate,
							 odttimeConstraintStartDate, odttimeConstraintFinishDate, odttimeCustomDate, odttimeRuleDate;
		/// <summary>
		/// Private date kept apart from the public block above. It also starts at DateTime.MinValue
		/// until something assigns it.
		/// </summary>
		private System.DateTime oDtTimeActRuleDate;

		/// <summary>
		/// The initializer runs when the form instance is constructed, before the constructor body.
		/// Every form therefore gets its own Tools object, and it is never null unless reassigned.
		/// </summary>
		private Tools oTools = new Tools();

		/// <summary>
		/// Global dataset to store the default Task details 
		/// </summary>
		public DataSet oDsTaskDetails_Nucleus = new DataSet();
		/// <summary>
		/// variable to hold primay keys of tasks updated
		/// </summary>
		public int[] iGetTaskIDs;
		/// <summary>
		/// variable to hold current task(s) schedule status
		/// </summary>
		public int iSelectedTaskStatus;
		/// <summary>
		/// Private field of type Details_Edit_Permission. It can only be reached from inside this
		/// form class.
		/// </summary>
		private Details_Edit_Permission Det_Edit_Perm;
		/// <summary>
		/// Public flag that starts as false. Outside code can set it before or after showing the
		/// form, because it is a plain public field with no property logic.
		/// </summary>
		public bool bMultiple_Update;
		/// <summary>
		/// Public integer that starts at 0. It is separate from the private iWBS_ID and iSlNo pair
		/// above, so setting one does not change the others.
		/// </summary>
		public int iTask_ID;
		/// <summary>
		/// Public flag that defaults to false until assigned.
		/// </summary>
		public bool bOnlyNonDocumentTasks;
		#endregion

		#region Work Flow Data Variables
		/// <summary>
		/// holds if the selected task has workflow assigned
		/// </summary>
		private bool bHasWF;

		#endregion

		#region Designer Variables

		/// <summary>
		/// From here on the fields hold controls. Each is a reference type and is null until an
		/// instance is created and assigned, so touching one earlier throws a
		/// NullReferenceException.
		/// </summary>
		private System.Windows.Forms.TextBox txtTaskName;
		private System.Windows.Forms.Button btnAccessUsers;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label32;
		/// <summary>
		/// DevExpress TreeList showing rows as a hierarchy. It works with the TreeListColumn fields
		/// that follow and with the riicPlinkmode editor for its link-mode column.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlPredecessors;
		private System.Windows.Forms.Button btnResources;
		private System.Windows.Forms.Label label33;
		/// <summary>
		/// An IContainer collects components added to it and disposes them when it is itself
		/// disposed. Non-visual pieces such as image lists, context menus and the tooltip
		/// controller can be tied to the form's lifetime through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnTaskResources;

		/// <summary>
		/// Generic button names. Their purpose is set only by whatever handler is attached to them.
		/// </summary>
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Button button13;

		/// <summary>
		/// Context menu strip for a document list. The ToolStripMenuItem fields below appear in it
		/// only once they are added to its Items collection, and their order there sets the display
		/// order.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip cmnuDocs;
		private System.Windows.Forms.ToolStripMenuItem cmnuShowDetails;
		private System.Windows.Forms.ToolStripMenuItem cmnuAdd;
		private System.Windows.Forms.ToolStripMenuItem cmnuRemove;
		private System.Windows.Forms.ToolStripMenuItem cmnuCheckOut;
		private System.Windows.Forms.ToolStripMenuItem cmnucheckIn;
		private System.Windows.Forms.ToolStripMenuItem cmnuCopy;
		private System.Windows.Forms.ToolStripMenuItem cmnuView;
		/// <summary>
		/// Separator item that only draws a divider line between neighbouring menu items in the
		/// strip.
		/// </summary>
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem cmnuRevise;

		/// <summary>
		/// Second context menu with only copy and view entries, paired with the grdOldDocs grid.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip cmnuOldDocs;
		private System.Windows.Forms.ToolStripMenuItem cmnuOldCopy;
		private System.Windows.Forms.ToolStripMenuItem cmnuOldView;

		/// <summary>
		/// Grid controls display data through a main view. The GridView fields gvMainDoc and
		/// gvOldView and the GridColumn fields that follow belong to those views, not to the
		/// GridControl directly.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gdcDoc;
		private DevExpress.XtraGrid.GridControl grdOldDocs;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPtaskid;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPtaskname;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPlinkmode;
		/// <summary>
		/// Image combo box repository item. It maps each stored cell value to a description and an
		/// image index, so a cell value with no matching item shows no picture.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicPlinkmode;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicDocStatus;
		/// <summary>
		/// Grid view whose columns (reference number, description, revision, sheet) are the
		/// GridColumn fields below it.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvMainDoc;
		private DevExpress.XtraGrid.Columns.GridColumn gcRefNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcDescr;
		private DevExpress.XtraGrid.Columns.GridColumn gcRevisionNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
		/// <summary>
		/// Image combo repository items for the old-documents grid. They stay separate from
		/// riicDocStatus so each grid can carry its own value-to-image mapping.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicOldFileTypes;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicOldStatus;
		private DevExpress.XtraGrid.Views.Grid.GridView gvOldView;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldRefNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldDescr;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldSheetNo;
		private System.Windows.Forms.TextBox txtRemarks;
		/// <summary>
		/// TreeList whose many TreeListColumn fields each bind to a field name in its data source.
		/// A column bound to a missing field shows empty cells rather than failing.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlOldTasks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGen;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskRevNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedDur;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGroup;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartDescr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSINo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartUOM;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartQty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrginNameCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprReqCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprStatCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustRecDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecast;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMeetingDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPriority;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMilestone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerSch;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustWeight;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeam;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedCost;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineStart;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineFinish;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprovedBy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatusUpdate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcExportable;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineDur;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCheckList;
		/// <summary>
		/// Image combo editor for a priority column. Its image indexes point into an ImageList such
		/// as imlPriority, so reordering that list changes which picture each value shows.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicPriority;
		/// <summary>
		/// Progress bar repository item that draws a numeric cell value as a filled bar between its
		/// Minimum and Maximum.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar ripbPercentage;
		/// <summary>
		/// Lookup repository items keep a key in the cell but display a matching text taken from a
		/// separate lookup data source. If the key is not found there, the cell shows no display
		/// text.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileDocOrigin;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileWFTeam;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicMileStone;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicCustSch;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileDocType;
		/// <summary>
		/// ImageList controls address images by zero-based index. Every editor or column that
		/// stores an index depends on the order in which images were added.
		/// </summary>
		private System.Windows.Forms.ImageList imlTasks;
		private System.Windows.Forms.ImageList imlPriority;
		private System.Windows.Forms.ToolStripMenuItem cmnuDelete;

		#region Navigation Buttons
		/// <summary>
		/// SplitContainer with two panels divided by a movable splitter.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// NavBarControl with its groups and items. A NavBarItem shows up only when it is linked
		/// into a group, and its LinkClicked handler decides what it does.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarControl nbcTasks;
		private DevExpress.XtraNavBar.NavBarGroup nbgTask;

		private DevExpress.XtraNavBar.NavBarItem nbiRevise;
		private DevExpress.XtraNavBar.NavBarItem nbiShowWF;
		private DevExpress.XtraNavBar.NavBarItem nbiViewMom;
		private DevExpress.XtraNavBar.NavBarItem nbiFlushWF;
		private DevExpress.XtraNavBar.NavBarItem nbiUpdateStatus;
		/// <summary>
		/// Two tree lists sharing user-name and login-name style columns. Each keeps its own
		/// TreeListColumn instances, because a column object belongs to one tree list.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlTaskAccessUsers;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAUserName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcALoginName;
		private DevExpress.XtraTreeList.TreeList xtlTaskResources;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLoginName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDuration;

		private DevExpress.XtraNavBar.NavBarGroup nbgWorkflow;
		private System.Windows.Forms.TabPage tabPage1;

		/// <summary>
		/// The tab control and its tab pages are public, unlike most controls here. Code outside
		/// the form can therefore select, show or hide pages directly.
		/// </summary>
		public DevExpress.XtraTab.XtraTabControl xtcTaskProperties;
		public DevExpress.XtraTab.XtraTabPage xtpSchedule;
		public DevExpress.XtraTab.XtraTabPage xtpResources;
		/// <summary>
		/// Private split container.
		/// </summary>
		private System.Windows.Forms.SplitContainer scScheduleMain;
		public DevExpress.XtraTab.XtraTabPage xtpRelationship;
		public DevExpress.XtraTab.XtraTabPage xtpRelatedItem;
		public DevExpress.XtraTab.XtraTabPage xtpActionItem;
		public DevExpress.XtraTab.XtraTabPage xtpOldTaskRevisions;
		public DevExpress.XtraTab.XtraTabPage xtpNotes;
		public DevExpress.XtraTab.XtraTabPage xtpGenealogy;
		public DevExpress.XtraTab.XtraTabPage xtpTimeline;
		public DevExpress.XtraTab.XtraTabPage xtpWorkflow;
		/// <summary>
		/// Layout containers only. Panels, table layouts and split containers host other controls
		/// and carry no data.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel9;
		/// <summary>
		/// Image list kept apart from imlTasks and imlPriority. Each grid or tree can point its
		/// image editors at a different list.
		/// </summary>
		private System.Windows.Forms.ImageList imlINOUT;
		private DevExpress.XtraGrid.Columns.GridColumn gdcChekINOUT;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.SplitContainer splitContainer4;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Panel panel16;
		private System.Windows.Forms.Panel panel15;
		private DevExpress.XtraNavBar.NavBarItem nbiRoute;
		private System.Windows.Forms.TabPage tpProjectTeam;
		private System.Windows.Forms.Panel panel17;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		/// <summary>
		/// Tree list with permission, group and user columns for a team list. It works with the add
		/// and remove buttons in panel18.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlProjectTeam;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBSpermission;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroup;
		private System.Windows.Forms.Panel panel18;
		private System.Windows.Forms.Button btnAddUsers;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnRemovePrjTeam;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel19;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Text boxes whose content is a string. Text is an empty string, not null, when nothing is
		/// entered.
		/// </summary>
		private System.Windows.Forms.TextBox txtWBSDescription;
		private System.Windows.Forms.TextBox txtWBSCode;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtRevisionSeries;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Button btnSelectRevSeries;
		/// <summary>
		/// NumericUpDown values are decimals limited by Minimum and Maximum. Setting Value outside
		/// that range throws an ArgumentOutOfRangeException, so any code assigning these values
		/// must stay within the configured bounds.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nudManHourRate;
		private System.Windows.Forms.NumericUpDown nudPercentageWork;
		private System.Windows.Forms.NumericUpDown nudAgeingDays;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label lblCostPerHr;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TabPage tpSystems;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
		/// <summary>
		/// Tree list listing system or structure rows, with code, description, unit, quantity and
		/// vendor columns. It is paired with the add, details and remove buttons in panel20.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlSystem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartDesc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSystemidentifier;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroupDescription;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUOM;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcQuantity;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStructureId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcVendorList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSystemResources;
		private System.Windows.Forms.Panel panel20;
		private System.Windows.Forms.Button btnAddSystem;
		private System.Windows.Forms.Button btnStructureDetails;
		private System.Windows.Forms.Button btnRemoveSystem;
		private System.Windows.Forms.TabPage tpTransmittal;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
		private System.Windows.Forms.Panel panel21;
		private System.Windows.Forms.Button btnAddTransmittal;
		private System.Windows.Forms.Button btnRemoveTransmittal;
		private System.Windows.Forms.Button btnTransDetails;
		/// <summary>
		/// Tree list for transmittal series data, including next-number, digit-count and separator
		/// columns. It is driven by the buttons in panel21.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlTSC;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTransMitalTypeCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTransMitalDescription;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSeriesCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSeriesIdntifier;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNextTransNumber;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNumberofDigits;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSeparator;
		private System.Windows.Forms.TabPage tpAM;
		private System.Windows.Forms.Panel panel22;
		/// <summary>
		/// Tree list holding approval-code rows, with customer code, description and
		/// revision-required columns.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlAM;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomercode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprovalCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDescription;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFirstAnticipated;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerApprovalCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionRequired;
		private System.Windows.Forms.TabPage tpBoards;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
		/// <summary>
		/// Tree list of boards with a next-serial-number column, paired with the add, details and
		/// remove buttons in panel23.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlBoard;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBoardName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNextSerialNumber;
		private System.Windows.Forms.Panel panel23;
		private System.Windows.Forms.Button btnAddBoard;
		private System.Windows.Forms.Button btnBoardDetails;
		private System.Windows.Forms.Button btnRemoveBoard;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Panel panel24;
		/// <summary>
		/// Grid for document rows. rpiImages is the image combo editor available to its file-type
		/// column.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn gdcDocumentCategory;
		private DevExpress.XtraGrid.Columns.GridColumn gdcDocumentType;
		private DevExpress.XtraGrid.Columns.GridColumn gdcDocumentNo;
		private DevExpress.XtraGrid.Columns.GridColumn gdcRevisionNo;
		private DevExpress.XtraGrid.Columns.GridColumn gdcDocumentDescription;
		private DevExpress.XtraGrid.Columns.GridColumn gdcSheetNo;
		private DevExpress.XtraGrid.Columns.GridColumn gdcFile;
		private DevExpress.XtraGrid.Columns.GridColumn gdcFileType;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiImages;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		/// <summary>
		/// Several GridView instances declared without columns of their own here. A grid shows only
		/// the view assigned as its main view or registered as a level, so the rest stay unused
		/// until that is done.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView13;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView14;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView15;
		private System.Windows.Forms.TabPage tpReference;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
		private System.Windows.Forms.Panel panel25;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnGoto;
		/// <summary>
		/// Two tree lists for order references, each with an order-number and a description column.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlRO;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRefOrderNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderName;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
		private DevExpress.XtraTreeList.TreeList xtlRefO;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderDesc;
		private System.Windows.Forms.Panel panel26;
		private System.Windows.Forms.Button btnGotoNew;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Panel panel27;
		/// <summary>
		/// Component field of type WorkBreakdown.SPList.Lists.
		/// </summary>
		private WorkBreakdown.SPList.Lists lists1;
		private System.Windows.Forms.TextBox txtNotes;
		public DevExpress.XtraTab.XtraTabPage xtpCorrespondence;
		/// <summary>
		/// Correspondence grid and view. Mail direction, attachment and status cells use the image
		/// combo repository items declared nearby to turn stored values into icons.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gdcCorrespondence;
		private DevExpress.XtraGrid.Views.Grid.GridView gvCorrespondence;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorFileType;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicCorFileType;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorDocNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorDocDescr;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorSheetNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorFileName;
		private DevExpress.XtraGrid.Columns.GridColumn gcCorStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicCorStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicFileType;
		/// <summary>
		/// Image list of file-type pictures for the file-type image combo editors. A stored index
		/// beyond the list's count shows no image.
		/// </summary>
		private System.Windows.Forms.ImageList imgFileTypes;
		/// <summary>
		/// Grid of task resources, with login, user name, duration and group columns.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gcTaskResources;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTaskResources;
		private DevExpress.XtraGrid.Columns.GridColumn gcLoginName;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
		private DevExpress.XtraGrid.Columns.GridColumn gcDuration;
		private DevExpress.XtraGrid.Columns.GridColumn gcGroupCode;
		private DevExpress.XtraGrid.Columns.GridColumn gcGroupName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkPercent;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserRev;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldUserRev;
		private DevExpress.XtraGrid.Columns.GridColumn gdcExpRcvBackDate;
		private DevExpress.XtraGrid.Columns.GridColumn gdcParentMailId;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailId;
		private DevExpress.XtraGrid.Columns.GridColumn gdcHasAttachement;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rimDirection;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rimAttachement;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailDirection;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailSubject;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailFrom;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailTo;
		private DevExpress.XtraGrid.Columns.GridColumn gdcMailRcvdDate;
		private System.Windows.Forms.ToolStripMenuItem cmnuReplace;
		private System.Windows.Forms.ToolStripMenuItem cmuUpdateDocDetails;
		private System.Windows.Forms.Label lblDropBox;
		private System.Windows.Forms.ToolStripMenuItem cmnuAddReply;
		private DevExpress.XtraGrid.Columns.GridColumn gCDoc_genealogy_string;
		private DevExpress.XtraGrid.Columns.GridColumn gcDOCGenoKey;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		/// <summary>
		/// Check-in/check-out column. imlINOUT holds the images an image editor can use to draw
		/// each state.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gcCheckInCheckOut;
		private System.Windows.Forms.ImageList imglstCorr;
		private System.Windows.Forms.ToolStripMenuItem tsmSetNotification;
		private DevExpress.XtraGrid.Columns.GridColumn gdcReplyStatus;
		private System.Windows.Forms.ToolStripMenuItem tsmEditCorrGroupCaption;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

		/// <summary>
		/// Label plus the save, OK, cancel and apply buttons. What each button does depends on its
		/// Click handler and on any DialogResult set on it.
		/// </summary>
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Panel panel12;
		/// <summary>
		/// Split container for the correspondence area.
		/// </summary>
		private System.Windows.Forms.SplitContainer spltCorr;
		private System.Windows.Forms.Button btnAddTask;
		private System.Windows.Forms.Button btnRemoveTask;
		private DevExpress.XtraGrid.Columns.GridColumn gdcGroupCaption;
		private System.Windows.Forms.ToolStripMenuItem singleCorrespondenceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exisitingFromWrenchToolStripMenuItem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustom;
		/// <summary>
		/// Button edit repository item. It shows a text box with one or more buttons and raises
		/// ButtonClick when a button is pressed.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riicCustomProperties;
		private DevExpress.XtraGrid.Columns.GridColumn gcProjectId;
		private DevExpress.XtraGrid.Columns.GridColumn GcWbsNAme;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrdDesc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeamName;
		/// <summary>
		/// Image lists beyond imgFileTypes. riImgCmbo and gcFileIcons can draw icons from one of
		/// them by index.
		/// </summary>
		private System.Windows.Forms.ImageList imgOtherIcons;
		private DevExpress.XtraGrid.Columns.GridColumn gcFileIcons;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImgCmbo;
		private System.Windows.Forms.ImageList imgIcons;
		private System.Windows.Forms.Button btnFetchMail;

		private DevExpress.XtraNavBar.NavBarItem nbiSchedule;
		private DevExpress.XtraNavBar.NavBarItem nbiSchedulenstartWF;
		private DevExpress.XtraNavBar.NavBarItem nbistartWF;
		private System.Windows.Forms.ToolStripMenuItem multipleCorrespondencesToolStripMenuItem;
		/// <summary>
		/// Spin edit repository item for duration values. It limits edits to its MinValue and
		/// MaxValue whenever those are set to differ.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseDuration;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicAssociation;
		private DevExpress.XtraGrid.Columns.GridColumn gcAssociationStatus;
		/// <summary>
		/// DevExpress ToolTipController supplies tooltips to controls whose ToolTipController
		/// property points at it. Controls without that link use their default behaviour.
		/// </summary>
		private DevExpress.Utils.ToolTipController toolTipController;
		private DevExpress.XtraGrid.Columns.GridColumn gcAssoStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicAsso;
		/// <summary>
		/// Nav bar items for resource reassignment, help and forwarding. nbgInformation is another
		/// group that items can be linked into.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarItem nbiReassignResource;
		private DevExpress.XtraNavBar.NavBarGroup nbgInformation;
		private DevExpress.XtraNavBar.NavBarItem nbiHelp;
		private DevExpress.XtraNavBar.NavBarItem nbiForward;
		#endregion

		private System.Windows.Forms.ImageList imlFileIcons;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAduration;
		#region Action item tab

		/// <summary>
		/// Action item grid, view and context menu. cmnuActionItem holds the view, attach, detach
		/// and delete entries that act on the rows.
		/// </summary>
		private System.Windows.Forms.Panel panel28;
		private DevExpress.XtraGrid.GridControl grdActionItem;
		private DevExpress.XtraGrid.Views.Grid.GridView gvActionItem;
		private System.Windows.Forms.ContextMenuStrip cmnuActionItem;
		private System.Windows.Forms.ToolStripMenuItem cmnuViewAI;
		private System.Windows.Forms.ToolStripMenuItem cmnAttachAI;
		private System.Windows.Forms.ToolStripMenuItem cmnDetachAI;
		private System.Windows.Forms.ToolStripMenuItem cmnDeleteAI;
		private DevExpress.XtraGrid.Columns.GridColumn grdItemID;
		private DevExpress.XtraGrid.Columns.GridColumn grdItemHeader;
		private DevExpress.XtraGrid.Columns.GridColumn grdItemDesc;
		private DevExpress.XtraGrid.Columns.GridColumn grdActReq;
		private DevExpress.XtraGrid.Columns.GridColumn grdActionee;
		private DevExpress.XtraGrid.Columns.GridColumn grdDateofComp;
		private DevExpress.XtraGrid.Columns.GridColumn grdRemarks;
		private DevExpress.XtraGrid.Columns.GridColumn grdStatus;
		private DevExpress.XtraGrid.Columns.GridColumn grdMOMNo;
		private DevExpress.XtraGrid.Columns.GridColumn grdActionTaken;
		private DevExpress.XtraGrid.Columns.GridColumn grdCompOn;
		/// <summary>
		/// Memo edit repository item that lets a grid cell hold multi-line text.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit rpiMemoEdit;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn grdProgressofTask;
		private System.Windows.Forms.LinkLabel linkLabel1;

		#endregion

		/// <summary>
		/// Split container declared outside the action item region.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer6;

		#region Treelist headers

		/// <summary>
		/// Task code column kept in its own region. It still belongs to whichever tree list adds it
		/// to its Columns collection.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCode;
		#endregion

		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLag;
		/// <summary>
		/// Object type, relation, percentage and weightage columns. ripbProgress can draw the
		/// percentage as a bar.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gcRelation;
		private DevExpress.XtraGrid.Columns.GridColumn gcPercentage;
		private DevExpress.XtraGrid.Columns.GridColumn gcWeightage;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar ripbProgress;

		#region Workflow


		/// <summary>
		/// Menu items for opening files and BOM or part properties. Like the other
		/// ToolStripMenuItem fields, they act only through their Click handlers.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem tsmOpenWith;
		private System.Windows.Forms.ToolStripMenuItem tsmViewBom;
		private System.Windows.Forms.ToolStripMenuItem tsmBomProperties;
		private System.Windows.Forms.ToolStripMenuItem tsmPartProperties;

		#endregion
        #region Notes Tab
        /// <summary>
        /// Label declared in the notes region.
        /// </summary>
        private System.Windows.Forms.Label lblDragDoc;
        #endregion

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem cmnuAssignWorkflow;
		private System.Windows.Forms.ToolStripMenuItem cmnuShowWorkflow;
		private System.Windows.Forms.ToolStripMenuItem cmnuFlushWorkflow;
		/// <summary>
		/// Columns and editors paired with the old-documents view. riseWeightage is a numeric spin
		/// editor for a weightage column.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gcOldPercentage;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldWeightage;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldRelation;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar ripbOldProgress;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseWeightage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		/// <summary>
		/// Genealogy key and string columns for tree lists, plus position code and name columns.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoKey;
		private System.Windows.Forms.Button btnArea;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPositionCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPositionName;
		/// <summary>
		/// Revision, vendor document and client document number columns appear in both a current
		/// and an old form. The two document views can show the same fields side by side.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gcLCSRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldLCSRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcVendorDoc;
		private DevExpress.XtraGrid.Columns.GridColumn gcClientDocNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldVendorDocNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcOldClientDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTVendorDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTClientDocNo;
		/// <summary>
		/// Attachment, markup and comment menu items. Items nested under a parent ToolStripMenuItem
		/// appear only when added to that parent's DropDownItems.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem cmnuAttachmentsMain;
		private System.Windows.Forms.ToolStripMenuItem cmnuAttachments;
		private System.Windows.Forms.ToolStripMenuItem cmnuMarkups;
		private System.Windows.Forms.Label lblDate_unspcfd;
		private DevExpress.XtraNavBar.NavBarItem nbiProjID;
		private DevExpress.XtraNavBar.NavBarItem nbiUpdatePercentage;
		private System.Windows.Forms.ToolStripMenuItem tsmSpectorFile;
		private System.Windows.Forms.ToolStripMenuItem cmnuComments;
		private System.Windows.Forms.ToolStripMenuItem cmnuClientComments;
		private System.Windows.Forms.ToolStripMenuItem cmuSquadcheckcomments;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private DevExpress.XtraNavBar.NavBarItem nbiInternalStatusCode;
		private DevExpress.XtraNavBar.NavBarItem navBarItem2;
		private DevExpress.XtraNavBar.NavBarItem nbiAddRelatedItem;
		private System.Windows.Forms.Button btnAddRelatedItem;
		private DevExpress.XtraNavBar.NavBarGroup nbgScheduleOption;
		/// <summary>
		/// Attachment grid view with object id, type, icon, description, association and file name
		/// columns.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvAttatchemnts;
		private DevExpress.XtraGrid.Columns.GridColumn gcAttachmentObj_Id;
		private DevExpress.XtraGrid.Columns.GridColumn gcAtt_ObjType;
		private DevExpress.XtraGrid.Columns.GridColumn gcAssoFileIcon;
		private DevExpress.XtraGrid.Columns.GridColumn gcAttachment_Desc;
		private DevExpress.XtraGrid.Columns.GridColumn gcAsso_Type;
		private DevExpress.XtraGrid.Columns.GridColumn gcAsso_Purpose;
		private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
		private System.Windows.Forms.ToolStripMenuItem tsmAddAttchmentsMain;
		private System.Windows.Forms.ToolStripMenuItem tsmAddAttchments;
		private System.Windows.Forms.ToolStripMenuItem tsmAddSpecter;
		private System.Windows.Forms.ToolStripMenuItem tsmAddCommentFiles;
		private System.Windows.Forms.ToolStripMenuItem tsmAddClientComments;
		private System.Windows.Forms.ToolStripMenuItem tsmAddMarkups;
		private System.Windows.Forms.ToolStripMenuItem tsmAddExternalMarkup;
		private System.Windows.Forms.ToolStripMenuItem tsmCreateMarkup;
		private System.Windows.Forms.ToolStripMenuItem tsmAddSquadCheckComment;
		/// <summary>
		/// DevExpress grid view menu with DXMenuItem entries. Each DXMenuItem appears only after it
		/// is added to the menu's Items, and acts through its Click event.
		/// </summary>
		private DevExpress.XtraGrid.Menu.GridViewMenu gvmAttachments;
		private DevExpress.Utils.Menu.DXMenuItem dxmViewAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmShowAttachmentDetails;
		private DevExpress.Utils.Menu.DXMenuItem dxmCheckinAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmCheckoutAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmReplaceAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmCopyOutAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmRemoveAttachment;
		private DevExpress.Utils.Menu.DXMenuItem dxmViewMarkupwithDrawing;
		private DevExpress.XtraGrid.Columns.GridColumn gcObject_Id;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLastEditedBy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLastEditedOn;

		/// <summary>
		/// Private integer array that stays null until assigned, so reading Length or an element
		/// before that throws.
		/// </summary>
		private int[] iTmp;

		/// <summary>
		/// Workflow tab controls. The options panel holds check boxes for stage users and legends
		/// and a zoom track bar.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainerWorkflow;
		private System.Windows.Forms.Panel pnlWorkflow;
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.CheckBox chkViewStageUser;
		private System.Windows.Forms.CheckBox chkViewStageLegends;
		private System.Windows.Forms.Label label22;
		/// <summary>
		/// Zoom track bar. Its Value is kept within its Minimum and Maximum properties.
		/// </summary>
		private DevExpress.XtraEditors.ZoomTrackBarControl ztZoom;
		private DevExpress.XtraNavBar.NavBarItem nbiCustomiseTabs;
		private System.Windows.Forms.Label lblWorkflowTab;
		/// <summary>
		/// Diagram control from the Lassalle.Flow library, which draws nodes and links. The legend
		/// labels and check boxes around it sit beside it as plain controls.
		/// </summary>
		private Lassalle.Flow.AddFlow afWFPreview;
		private System.Windows.Forms.Label lblShowLegends;
		/// <summary>
		/// Next and previous buttons in the workflow area.
		/// </summary>
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Panel pnlWfTeam;
		private System.Windows.Forms.Label lblWorkflow;
		/// <summary>
		/// Group box of label pairs. Each image label sits with a text label for one guided or
		/// unguided workflow state.
		/// </summary>
		private System.Windows.Forms.GroupBox gbLegends;
		private System.Windows.Forms.Label lblUnguidedRecall;
		private System.Windows.Forms.Label lblGuidedUnprocsedTxt;
		private System.Windows.Forms.Label lblUnguidedFwd;
		private System.Windows.Forms.Label lblGuidedCurrTxt;
		private System.Windows.Forms.Label lblUnguidedClosed;
		private System.Windows.Forms.Label lblGuidedCurrImage;
		private System.Windows.Forms.Label lblUnguidedOpen;
		private System.Windows.Forms.Label lblGuidedCompletedTxt;
		private System.Windows.Forms.Label lblGuidedUnProcesdImage;
		private System.Windows.Forms.Label lblGuidedCompletdImg;
		private System.Windows.Forms.LinkLabel lklShowWorkflow;
		private System.Windows.Forms.Panel panel31;
		/// <summary>
		/// Task property grid with its view. The repository items after it (button, combo, spin,
		/// check, date, text, memo) are in-place editors a grid can assign per column or per cell.
		/// </summary>
		private DevExpress.XtraGrid.GridControl grdTaskProperties;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTaskDetails;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiIsMileStone;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
		/// <summary>
		/// Combo box repository items. By default a ComboBox repository item also accepts typed
		/// text not found in its list, unless its text editing is disabled.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbYesNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicboPublish;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiIncomingOutgoin;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboAuto;
		/// <summary>
		/// Card view is another view type for a GridControl, showing each record as a card.
		/// gridColumn13 to gridColumn17 can belong to it.
		/// </summary>
		private DevExpress.XtraGrid.Views.Card.CardView cardView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiIsCustSchedule;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiIsDocTask;
		/// <summary>
		/// MemoExEdit opens a drop-down memo area, so long task names can be edited without
		/// widening the column.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiMemoEditTaskName;
		private DevExpress.XtraNavBar.NavBarGroup nbgViewOptions;
		/// <summary>
		/// Nav bar group control container that hosts ordinary controls inside a nav bar group
		/// instead of item links.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
		public DevExpress.XtraTab.XtraTabPage xtpTaskDetails;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Workflow select and clear buttons beside a read-only-style text box.
		/// </summary>
		private System.Windows.Forms.Button btnWFClear;
		private System.Windows.Forms.Button btnWFSelect;
		private System.Windows.Forms.TextBox txtWF;

		private System.Windows.Forms.Label label1;
		private DevExpress.XtraNavBar.NavBarGroup nbgAdvanced;
		private DevExpress.XtraNavBar.NavBarItem nbiPersonalizeView;
		private System.Windows.Forms.Panel panel32;
		private System.Windows.Forms.LinkLabel lnklblCustomiseTabs;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboBox;
		/// <summary>
		/// Nav bar items for completion and configuration, and a group for the configure menu.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarItem nbiComplete;
		private DevExpress.XtraNavBar.NavBarGroup nbgConfigureMenu;
		private DevExpress.XtraNavBar.NavBarItem nbiConfigure;

		#region Correspondence 

		/// <summary>
		/// Private string that is null until assigned, so string methods called on it before then
		/// throw.
		/// </summary>
		private string sSimpleTmp;
		private System.Windows.Forms.Panel panel33;
		/// <summary>
		/// Public integer that starts at 0 and can be set by any holder of the form.
		/// </summary>
		public int iCorr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRelationRemarks;
		/// <summary>
		/// Correspondence tree list. Its direction, attachment, status and file-type columns use
		/// the repICDirection, repICAttachement, repICCorStatus and repICCorFileType image combo
		/// editors.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlCorrespondance;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailSubject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstSheetNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstFileName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailFrom;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailTo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailRcvdDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailRcvdBckDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstGrpCptn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstInOut;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailDirection;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstMailAttachment;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trLstCorrStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repICDirection;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repICAttachement;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repICCorStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repICCorFileType;
		#endregion

		/// <summary>
		/// Tool strip with an export button that acts through its Click handler.
		/// </summary>
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbExport;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		/// <summary>
		/// MemoExEdit repository item for a description column.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repMemoeditDesc;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		/// <summary>
		/// Public tab page, like the other XtraTabPage fields, so code outside the form can select
		/// or hide it.
		/// </summary>
		public DevExpress.XtraTab.XtraTabPage xtpTaskLog;
		private DevExpress.XtraGrid.Columns.GridColumn gcRefDocNo;
		/// <summary>
		/// Nav bar items for timesheet, micro scheduling, budget alerts and earned quantity or
		/// percentage updates.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarItem nbiAddToTimesheet;
		private DevExpress.XtraNavBar.NavBarGroup nbgMicroScheduling;
		private DevExpress.XtraNavBar.NavBarItem nbiMicroScheduling;
		private System.Windows.Forms.ToolStripMenuItem cmnuCopySpecter;
		private DevExpress.XtraNavBar.NavBarItem nbiBudgetUtilizationAlert;
		private DevExpress.XtraNavBar.NavBarItem nbgUpdateEarnedQuantity;
		private DevExpress.XtraNavBar.NavBarItem nbgUpdateEarnedPercentage;
		/// <summary>
		/// Field of type Shared.wrenchserver.WrenchServer.
		/// </summary>
		private Shared.wrenchserver.WrenchServer wrenchServer1;
		private System.Windows.Forms.ToolStripMenuItem referExistingCorrespondenceToolStripMenuItem;
		/// <summary>
		/// Rule set tree list. Its plan, forecast and actual finish date columns use the date edit
		/// repository items declared with them, and rpPercentage is the spin editor for the percent
		/// column.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlRuleSet;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcManualPlanStage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRuleName;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpRuleName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercent;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpPercentage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPlanFinishDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpidtePlanFinDtAdv;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecastFinishDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpidteForCastFinDtAdv;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActualFinishDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpidteActFinDtAdv;
		/// <summary>
		/// Text and button edit repository items, used for schedule-code style cells that open a
		/// dialog through a button.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpScheduleCode;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpibtnLCS;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpibtnASC;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcScheduleCode;
		/// <summary>
		/// Quantity and percentage columns for the rule set tree list: new, planned, forecast,
		/// achieved and progress.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNewQuantity;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPlannedPerc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecastQuantity;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentageProgress;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAchievedQuantity;
		/// <summary>
		/// Nav bar item for beta distribution.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarItem nbiBetaDistribution;

		/// <summary>
		/// Panels for task hierarchy and log content.
		/// </summary>
		private System.Windows.Forms.Panel pnTaskHierarchy;
		private System.Windows.Forms.Panel pnLog;
        #endregion
        #region  ManualSchedule
        /// <summary>
        /// Context menu for a related-files grid, with download, view, upload and delete entries.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmnuRelatedFiles;
        private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        /// <summary>
        /// Related-file tab page, grid and view.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage xtpRelatedFile;
        private System.Windows.Forms.Button btnAttach;
        private DevExpress.XtraGrid.GridControl grdRelatedFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        /// <summary>
        /// Second grid view with its own columns, date editor, image combo, progress bar and spin
        /// editors. A GridColumn belongs to only one view at a time.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn29;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn42;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn43;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox5;

        #endregion

        #region BetaDistribution
        /// <summary>
        /// Rich text edit repository items that let grid cells show formatted text instead of plain
        /// strings.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit rpiItemDescription;
		private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit rpiActionRequired;
		private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit rpiRemarks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerPercent;
		/// <summary>
		/// Image combo editors for interval and distribution type, and spin editors for forecast
		/// quantity and cumulative forecast percent.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicmbInterval;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicmbDistributionType;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiForecastQuantity;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecastPercentage;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiCumForecastPercent;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFPercentage;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiCustDate;
		/// <summary>
		/// Override columns for a tree list.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOverriddenby;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOverriddenon;
		#endregion
		/// <summary>
		/// Nav bar items for exporting and importing rules.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarItem nbiExportRules;
		private DevExpress.XtraNavBar.NavBarItem nbiImportManualRules;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpNewQuantity;
		/// <summary>
		/// Menu items for mailing, release and referenced documents. Nested items need to be placed
		/// in their parent item's DropDownItems.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem cmnuSendMail;
		private System.Windows.Forms.ToolStripMenuItem cmnuRelease;
		private System.Windows.Forms.ToolStripMenuItem cmnuReferencedDocument;
		private System.Windows.Forms.ToolStripMenuItem tsmAddReferencedDocument;
		private System.Windows.Forms.ToolStripMenuItem tsmAddReferencedDocumentNew;
		private System.Windows.Forms.ToolStripMenuItem tsmAddReferencedDocumentExisting;
		private System.Windows.Forms.ToolStripMenuItem tsmCreateDocumentLink;
		private DevExpress.XtraGrid.Columns.GridColumn gcFileNameDoc;
		private System.Windows.Forms.ToolStripMenuItem tsmAddClientCommentsNew;
		private System.Windows.Forms.ToolStripMenuItem tsmAddClientCommentsExisting;
		/// <summary>
		/// Date edit repository items for document and constraint dates, paired with the grid
		/// columns declared next to them.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiEndTime;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocCreateDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteDocDt;
		private DevExpress.XtraGrid.Columns.GridColumn gcConstraintStDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteConstStDt;
		private DevExpress.XtraGrid.Columns.GridColumn gcConstraintFinDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteConstFinDt;
		private DevExpress.XtraGrid.Columns.GridColumn gcConstraintCreatedBy;
		/// <summary>
		/// Check edit repository item that turns a cell value into a checked or unchecked box.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiIgnoreSummaryWeightage;
		/// <summary>
		/// Check boxes for allowing schedule-date and actual-date edits. Their Checked state starts
		/// false unless set otherwise.
		/// </summary>
		private System.Windows.Forms.CheckBox chkEditSchedulesDates;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiEndTimeForecast;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEarnedPercentage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemark;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit rpiRemark;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiRuleRemarks;
		/// <summary>
		/// Combo box repository item for a separate list of choices.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboWrench;
		private System.Windows.Forms.CheckBox chkEditActualDates;
		/// <summary>
		/// Early and late finish columns with their own date editors. They are separate from the
		/// grid-column versions further down, because tree-list and grid columns are distinct
		/// types.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEarlyFinishDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteEarlyFinDt;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLateFinishDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteLateFinDt;
		/// <summary>
		/// Public checklist tab page and the panel inside it.
		/// </summary>
		public DevExpress.XtraTab.XtraTabPage xtpChecklist;
        private System.Windows.Forms.Panel panelCheckList;
        /// <summary>
        /// Standard ComboBox for choosing a rule set. SelectedIndex is -1 while nothing is
        /// selected.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRuleSet;
        /// <summary>
        /// Schedule grid control. The plan, forecast, actual and internal date editors below are
        /// ready for its columns.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSchedule;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridtePlanStDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteForecastStDt;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteActStDt;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridtePlanFinDt;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteForCastFinDt;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteActFinDt;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteIntStDt;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalFinDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteIntFinDt;
        /// <summary>
        /// Nav bar items for adding and removing rules.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiAddRule;
        private DevExpress.XtraNavBar.NavBarItem nbiRemoveRule;
        /// <summary>
        /// Early and late start and finish grid columns, each with a matching date edit repository
        /// item.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcEarlyStartDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteEarlyStDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcEarlyFinishDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteEarlyFinDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLateStartDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteLateStDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLateFinishDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridteLateFinDate;
		/// <summary>
		/// Panels for a time display. pnlXtltime is public, so outside code can reach it directly.
		/// </summary>
		private System.Windows.Forms.Panel pnlXtlSecond;
        public System.Windows.Forms.Panel pnlXtltime;
        /// <summary>
        /// Radio buttons with a shared parent and AutoCheck left on act as one group, so checking
        /// one unchecks the other.
        /// </summary>
        private System.Windows.Forms.RadioButton ribShowLabel;
        private System.Windows.Forms.RadioButton ribHideLable;
		/// <summary>
		/// Notification menu item and a generically named menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem cmnuNotification;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        /// <summary>
        /// Grid columns for automatically derived actual start and finish dates, and for constraint
        /// creators.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcActualStDateAuto;
        private DevExpress.XtraGrid.Columns.GridColumn gcActualFinDateAuto;
		private DevExpress.XtraGrid.Columns.GridColumn gcCnstrntCreateBy;
		/// <summary>
		/// Schedule grid view that the date columns below can belong to.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvScheduleGen;
        /// <summary>
        /// Panels holding link labels. LinkLabels act only through their LinkClicked handlers.
        /// </summary>
        private System.Windows.Forms.Panel panel30;
        private System.Windows.Forms.LinkLabel lnkShwDetails;
        private System.Windows.Forms.Panel panel29;
        private System.Windows.Forms.LinkLabel lnkRuleCriteria;
        /// <summary>
        /// Split container.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Grid columns for plan, actual, forecast, internal, constraint, manual and
        /// document-created dates. They match the public date fields near the top only if code
        /// copies values between them.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcPlanStrDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcPlanFinDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcActStrDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcActFinDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcForcastDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcForecastFinish;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcInstFinDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcConstraintStart;
        private DevExpress.XtraGrid.Columns.GridColumn gcConstraintFinish;
        private DevExpress.XtraGrid.Columns.GridColumn gcManualStart;
        private DevExpress.XtraGrid.Columns.GridColumn gcManualFinish;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocCreated;

		/// <summary>
		/// Nav bar group for rule of credit, and up and down buttons that work through their Click
		/// handlers.
		/// </summary>
		private DevExpress.XtraNavBar.NavBarGroup nbgRuleofCredit;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnUp;
        /// <summary>
        /// Last nav bar group and item. As with the others, the item shows only if linked into a
        /// group, and acts through its link click handler.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgUpdateOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiSendToPFolder;
    }
}
