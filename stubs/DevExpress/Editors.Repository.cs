// Stand-in for DevExpress.XtraEditors.Repository: repository items hold an editor's settings and events, create the
// matching WinForms-based editor (CreateEditor) and turn a value into its shown text (GetDisplayText). Only what WorkBreakdown uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { Rectangle, ArrowDownRight }

    #region RepositoryItem

    /// <summary>
    /// Settings and events of an editor. Grids and trees call CreateEditor() to edit a cell and GetDisplayText() to show one;
    /// the editor raises the item's events with itself as sender.
    /// </summary>
    [ToolboxItem(false)]
    public class RepositoryItem : Component, ISupportInitialize
    {
        #region Settings

        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowFocused { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public string NullText { get; set; } = "";
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public object Tag { get; set; }

        #endregion

        #region Events

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Click;
        public event EventHandler Leave;
        public event CancelEventHandler Validating;

        internal void RaiseEditValueChanged(object oEditor, EventArgs e) { EditValueChanged?.Invoke(oEditor, e); }
        internal void RaiseEditValueChanging(object oEditor, ChangingEventArgs e) { EditValueChanging?.Invoke(oEditor, e); }
        internal void RaiseParseEditValue(object oEditor, ConvertEditValueEventArgs e) { ParseEditValue?.Invoke(oEditor, e); }
        internal void RaiseKeyDown(object oEditor, KeyEventArgs e) { KeyDown?.Invoke(oEditor, e); }
        internal void RaiseKeyUp(object oEditor, KeyEventArgs e) { KeyUp?.Invoke(oEditor, e); }
        internal void RaiseKeyPress(object oEditor, KeyPressEventArgs e) { KeyPress?.Invoke(oEditor, e); }
        internal void RaiseClick(object oEditor, EventArgs e) { Click?.Invoke(oEditor, e); }
        internal void RaiseLeave(object oEditor, EventArgs e) { Leave?.Invoke(oEditor, e); }
        internal void RaiseValidating(object oEditor, CancelEventArgs e) { Validating?.Invoke(oEditor, e); }

        #endregion

        #region Editor and text

        /// <summary>Creates an editor that uses this item as its Properties (settings and events shared).</summary>
        public virtual BaseEdit CreateEditor() { return new TextEdit(this); }

        /// <summary>The text a cell with this value shows.</summary>
        public virtual string GetDisplayText(object oValue)
        {
            if (oValue == null || oValue is DBNull) return NullText ?? "";
            return DisplayFormat.GetDisplayText(oValue);
        }

        #endregion

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>The repository items a grid or tree keeps (GridControl.RepositoryItems, TreeList.RepositoryItems).</summary>
    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] arrItems) { base.AddRange(arrItems); }
    }

    #endregion

    #region Text and button items

    /// <summary>Settings of a TextEdit.</summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public MaskProperties Mask { get; } = new MaskProperties();
        public override BaseEdit CreateEditor() { return new TextEdit(this); }

        public override string GetDisplayText(object oValue)
        {
            if (oValue != null && !(oValue is DBNull) && DisplayFormat.FormatType == FormatType.None && Mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(Mask.EditMask) && oValue is IFormattable)
                return ((IFormattable)oValue).ToString(Mask.EditMask, null);
            return base.GetDisplayText(oValue);
        }
    }

    /// <summary>Settings of a MemoEdit (multi-line text).</summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override BaseEdit CreateEditor() { return new MemoEdit(this); }
    }

    /// <summary>Settings of a ButtonEdit: text plus buttons that raise ButtonClick.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object oEditor, ButtonPressedEventArgs e) { ButtonClick?.Invoke(oEditor, e); }
        public override BaseEdit CreateEditor() { return new ButtonEdit(this); }
    }

    /// <summary>Base of the items whose editor opens a drop-down.</summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public event CancelEventHandler QueryPopUp;
        internal void RaiseQueryPopUp(object oEditor, CancelEventArgs e) { QueryPopUp?.Invoke(oEditor, e); }
    }

    /// <summary>Settings of a MemoExEdit: text whose button opens a multi-line editing box.</summary>
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public bool ShowIcon { get; set; } = true;
        public override BaseEdit CreateEditor() { return new MemoExEdit(this); }
    }

    #endregion

    #region Date and number items

    /// <summary>Settings of a TimeEdit (used as the time part of a date editor).</summary>
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    /// <summary>Settings of a DateEdit.</summary>
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public bool ShowToday { get; set; } = true;
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
        public override BaseEdit CreateEditor() { return new DateEdit(this); }

        /// <summary>The format dates are shown in: DisplayFormat, else the mask when it is the display format, else the short date.</summary>
        public string GetDateFormat()
        {
            if (DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(DisplayFormat.FormatString)) return DisplayFormat.FormatString;
            if (!string.IsNullOrEmpty(Mask.EditMask) && (Mask.MaskType == MaskType.DateTime || Mask.UseMaskAsDisplayFormat)) return Mask.EditMask;
            return "d";
        }

        public override string GetDisplayText(object oValue)
        {
            if (oValue is DateTime) return ((DateTime)oValue).ToString(GetDateFormat());
            DateTime dtValue;
            if (oValue is string && DateTime.TryParse((string)oValue, out dtValue)) return dtValue.ToString(GetDateFormat());
            return base.GetDisplayText(oValue);
        }
    }

    /// <summary>Settings of a SpinEdit (number with up/down buttons). MinValue = MaxValue = 0 means no limits.</summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
        public decimal Increment { get; set; } = 1;
        public event EventHandler ValueChanged;
        internal void RaiseValueChanged(object oEditor, EventArgs e) { ValueChanged?.Invoke(oEditor, e); }
        public override BaseEdit CreateEditor() { return new SpinEdit(this); }
    }

    #endregion

    #region Choice items

    /// <summary>Settings of a CheckEdit: ValueChecked/ValueUnchecked are the edit values of the two states.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public string Caption { get; set; } = "";
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public event EventHandler CheckStateChanged;
        internal void RaiseCheckStateChanged(object oEditor, EventArgs e) { CheckStateChanged?.Invoke(oEditor, e); }
        public override BaseEdit CreateEditor() { return new CheckEdit(this); }

        /// <summary>True when the value stands for the checked state.</summary>
        public bool IsChecked(object oValue)
        {
            if (oValue == null || oValue is DBNull) return false;
            if (Equals(oValue, ValueChecked) || Convert.ToString(oValue) == Convert.ToString(ValueChecked)) return true;
            if (oValue is bool) return (bool)oValue;
            return false;
        }

        public override string GetDisplayText(object oValue) { return IsChecked(oValue) ? "☑" : "☐"; }
    }

    /// <summary>Settings of a ComboBoxEdit (free text with a list of choices).</summary>
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedValueChanged(object oEditor, EventArgs e) { SelectedValueChanged?.Invoke(oEditor, e); }
        public override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
    }

    /// <summary>Settings of an ImageComboBoxEdit: choices with a shown description, a stored value and an image.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public ImageList SmallImages { get; set; }
        public override BaseEdit CreateEditor() { return new ImageComboBoxEdit(this); }

        public override string GetDisplayText(object oValue)
        {
            ImageComboBoxItem oItem = Items.GetItem(oValue);
            return oItem != null ? oItem.Description : base.GetDisplayText(oValue);
        }
    }

    /// <summary>Settings of a LookUpEdit: choices are the rows of DataSource, shown by DisplayMember, stored by ValueMember.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public override BaseEdit CreateEditor() { return new LookUpEdit(this); }

        /// <summary>The rows of the data source (DataTable, DataView or any list).</summary>
        public IList GetRows()
        {
            object oSource = DataSource is DataSet && ((DataSet)DataSource).Tables.Count > 0 ? ((DataSet)DataSource).Tables[0] : DataSource;
            if (oSource is IListSource) return ((IListSource)oSource).GetList();
            return oSource as IList ?? new object[0];
        }

        /// <summary>Reads a member (column or property) of a row; an empty member gives the row itself.</summary>
        public static object GetMemberValue(object oRow, string sMember)
        {
            if (oRow == null || string.IsNullOrEmpty(sMember)) return oRow;
            if (oRow is DataRowView) return ((DataRowView)oRow).Row.Table.Columns.Contains(sMember) ? ((DataRowView)oRow)[sMember] : null;
            if (oRow is DataRow) return ((DataRow)oRow).Table.Columns.Contains(sMember) ? ((DataRow)oRow)[sMember] : null;
            PropertyDescriptor oProp = TypeDescriptor.GetProperties(oRow).Find(sMember, true);
            return oProp?.GetValue(oRow);
        }

        public override string GetDisplayText(object oValue)
        {
            if (oValue == null || oValue is DBNull) return NullText ?? "";
            foreach (object oRow in GetRows())
            {
                object oKey = GetMemberValue(oRow, ValueMember);
                if (Equals(oKey, oValue) || Convert.ToString(oKey) == Convert.ToString(oValue))
                    return Convert.ToString(GetMemberValue(oRow, DisplayMember));
            }
            return base.GetDisplayText(oValue);
        }
    }

    /// <summary>Settings of a RadioGroup: one choice of Items is the edit value.</summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object oEditor, EventArgs e) { SelectedIndexChanged?.Invoke(oEditor, e); }
        public override BaseEdit CreateEditor() { return new RadioGroup(this); }

        public override string GetDisplayText(object oValue)
        {
            RadioGroupItem oItem = Items.Find(o => Equals(o.Value, oValue) || Convert.ToString(o.Value) == Convert.ToString(oValue));
            return oItem != null ? oItem.Description : base.GetDisplayText(oValue);
        }
    }

    #endregion

    #region Other items

    /// <summary>Settings of a ProgressBarControl: the value is a percentage 0..100.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public Color StartColor { get; set; } = SystemColors.Highlight;
        public Color EndColor { get; set; } = SystemColors.Highlight;
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public override BaseEdit CreateEditor() { return new ProgressBarControl(this); }
        public override string GetDisplayText(object oValue) { return oValue == null || oValue is DBNull ? "" : Convert.ToString(oValue) + "%"; }
    }

    /// <summary>Settings of a RichTextEdit: the value is rich text (RTF) or HTML, by DocumentFormat.</summary>
    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public DevExpress.XtraRichEdit.DocumentFormat DocumentFormat { get; set; } = DevExpress.XtraRichEdit.DocumentFormat.Rtf;
        public bool ShowCaretInReadOnly { get; set; } = true;
        public override BaseEdit CreateEditor() { return new RichTextEdit(this); }
        public override string GetDisplayText(object oValue) { return DevExpress.XtraRichEdit.RichEditText.ToPlainText(Convert.ToString(oValue)); }
    }

    /// <summary>Settings of a ZoomTrackBarControl.</summary>
    public class RepositoryItemZoomTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int Middle { get; set; } = 5;
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
        public override BaseEdit CreateEditor() { return new ZoomTrackBarControl(this); }
    }

    #endregion
}
