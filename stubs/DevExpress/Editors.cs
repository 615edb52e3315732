// Stand-in for the DevExpress.XtraEditors editor controls: each editor wraps its WinForms counterpart, carries EditValue
// and raises its own and its Properties' (repository item's) events with itself as sender. Only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, TopCenter, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    #region BaseEdit

    /// <summary>
    /// Base of the editors: holds EditValue and one inner WinForms control (plus buttons). EditValue set in code raises
    /// EditValueChanged; a change by the user raises EditValueChanging (cancelable) first. LoadValue sets it without events
    /// (used by grids and trees for in-place editors).
    /// </summary>
    [ToolboxItem(true)]
    public class BaseEdit : Control
    {
        #region Fields

        private object oEditValue;
        private int iLoading;
        private readonly RepositoryItem oItem;
        private Panel pnlButtons;
        protected Control oInner;

        #endregion

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        protected BaseEdit(RepositoryItem oProperties)
        {
            oItem = oProperties;
            Size = new Size(100, 20);
            oInner = CreateInner();
            if (oInner != null)
            {
                oInner.Dock = DockStyle.Fill;
                Controls.Add(oInner);
                oInner.KeyDown += (s, e) => OnKeyDown(e);
                oInner.KeyUp += (s, e) => OnKeyUp(e);
                oInner.KeyPress += (s, e) => OnKeyPress(e);
                oInner.Click += (s, e) => OnClick(e);
                oInner.DoubleClick += (s, e) => OnDoubleClick(e);
                oInner.MouseUp += (s, e) => OnMouseUp(e);
            }
        }

        #region Properties

        /// <summary>The editor's settings and events (a repository item shared with the creator when in place).</summary>
        public RepositoryItem Properties { get { return oItem; } }

        public virtual object EditValue { get { return oEditValue; } set { SetEditValue(value, false); } }
        public bool ReadOnly { get { return oItem.ReadOnly; } set { oItem.ReadOnly = value; RefreshEditor(); } }
        public bool IsModified { get; set; }
        public BorderStyles BorderStyle { get { return oItem.BorderStyle; } set { oItem.BorderStyle = value; } }

        /// <summary>The text the editor shows for its value.</summary>
        public override string Text
        {
            get { return oInner != null ? oInner.Text : base.Text; }
            set { if (oInner != null) oInner.Text = value; else base.Text = value; OnTextSet(value); }
        }

        protected bool IsLoading { get { return iLoading > 0; } }

        #endregion

        #region Value

        /// <summary>Sets the value without raising events (initial value of an in-place editor).</summary>
        public void LoadValue(object oValue)
        {
            oEditValue = oValue;
            ShowValueSafe();
            IsModified = false;
        }

        /// <summary>Stores a value; bByUser raises EditValueChanging first and honours its Cancel/NewValue.</summary>
        protected void SetEditValue(object oNew, bool bByUser)
        {
            if (Equals(oNew, oEditValue) || (IsEmpty(oNew) && IsEmpty(oEditValue)))
            {
                if (!bByUser) ShowValueSafe();
                return;
            }
            object oWanted = oNew;
            if (bByUser)
            {
                ChangingEventArgs e = new ChangingEventArgs(oEditValue, oNew);
                OnEditValueChanging(e);
                if (e.Cancel) { ShowValueSafe(); return; }
                oNew = e.NewValue;
                IsModified = true;
            }
            oEditValue = oNew;
            if (!bByUser || !Equals(oWanted, oNew)) ShowValueSafe();
            OnEditValueChanged(EventArgs.Empty);
        }

        protected static bool IsEmpty(object oValue) { return oValue == null || oValue is DBNull; }

        protected void ShowValueSafe()
        {
            iLoading++;
            try { ShowValue(); } finally { iLoading--; }
        }

        /// <summary>
        /// Ends editing: takes a typed but not yet parsed text as the value and raises Validating; false when a handler cancels.
        /// Grids and trees call it before they read EditValue of an in-place editor.
        /// </summary>
        public bool DoValidate()
        {
            CommitText();
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        /// <summary>Takes pending typed text as the value (editors that parse text override).</summary>
        protected virtual void CommitText() { }

        /// <summary>Shows EditValue in the inner control.</summary>
        protected virtual void ShowValue() { }

        /// <summary>Text set through the Text property: editors turn it into a value.</summary>
        protected virtual void OnTextSet(string sText) { }

        /// <summary>Applies the Properties (read-only, length, items...) to the inner control.</summary>
        protected virtual void ApplyProperties()
        {
            if (oInner != null) oInner.Enabled = Enabled;
            oItem.Appearance.ApplyTo(oInner ?? this);
        }

        /// <summary>Re-reads Properties and shows the value again (call after changing Properties in code).</summary>
        public void RefreshEditor()
        {
            iLoading++;
            try { ApplyProperties(); ShowValue(); } finally { iLoading--; }
        }

        #endregion

        #region Buttons

        /// <summary>Shows the buttons at the right side; a press calls OnButtonPressed.</summary>
        protected void BuildButtons(IEnumerable<EditorButton> lstButtons)
        {
            if (pnlButtons == null)
            {
                pnlButtons = new Panel { Dock = DockStyle.Right, Width = 0 };
                Controls.Add(pnlButtons);
                pnlButtons.BringToFront();
                oInner?.BringToFront();
            }
            pnlButtons.Controls.Clear();
            int iWidth = 0;
            foreach (EditorButton oButton in lstButtons)
            {
                if (!oButton.Visible) continue;
                EditorButton oThis = oButton;
                Button btn = new Button { Dock = DockStyle.Right, Width = oButton.Width > 0 ? oButton.Width : 20, Enabled = oButton.Enabled, Tag = oButton, FlatStyle = FlatStyle.System };
                if (oButton.Image != null) btn.Image = oButton.Image; else btn.Text = oButton.GetFaceText();
                btn.Click += (s, e) => { if (!ReadOnly || oThis.Kind != ButtonPredefines.Combo) OnButtonPressed(oThis); };
                pnlButtons.Controls.Add(btn);
                iWidth += btn.Width;
            }
            pnlButtons.Width = iWidth;
        }

        protected virtual void OnButtonPressed(EditorButton oButton) { }

        #endregion

        #region Event raising

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(this, e);
            oItem.RaiseEditValueChanging(this, e);
        }

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            EditValueChanged?.Invoke(this, e);
            oItem.RaiseEditValueChanged(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); oItem.RaiseKeyDown(this, e); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); oItem.RaiseKeyUp(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); oItem.RaiseKeyPress(this, e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); oItem.RaiseClick(this, e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); oItem.RaiseLeave(this, e); }
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); oItem.RaiseValidating(this, e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); oInner?.Focus(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); RefreshEditor(); }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            RefreshEditor();
        }

        #endregion

        /// <summary>Creates the wrapped WinForms control.</summary>
        protected virtual Control CreateInner() { return null; }
    }

    #endregion

    #region Text editors

    /// <summary>Single-line text editor (TextBox); EditValue follows the typed text.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit()) { }
        public TextEdit(RepositoryItem oProperties) : base(oProperties)
        {
            if (oInner is TextBox)
            {
                oInner.TextChanged += (s, e) => { if (!IsLoading) OnUserText(oInner.Text); };
                oInner.Leave += (s, e) => { if (!IsLoading) OnTextCommitted(oInner.Text); };
            }
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        protected override Control CreateInner() { return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }

        /// <summary>Text typed: the value follows it (editors that parse on commit override).</summary>
        protected virtual void OnUserText(string sText) { SetEditValue(sText, true); }

        /// <summary>Editing left: editors that parse their text take the value here.</summary>
        protected virtual void OnTextCommitted(string sText) { }

        protected override void OnTextSet(string sText) { if (!IsLoading) OnTextCommitted(sText); }
        protected override void CommitText() { if (oInner is TextBox) OnTextCommitted(oInner.Text); }

        protected override void ShowValue()
        {
            if (oInner is TextBox) oInner.Text = IsEmpty(EditValue) ? "" : (EditValue is string ? (string)EditValue : Properties.GetDisplayText(EditValue));
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            TextBox tb = oInner as TextBox;
            if (tb == null) return;
            tb.ReadOnly = Properties.ReadOnly || (Properties is RepositoryItemButtonEdit && ((RepositoryItemButtonEdit)Properties).TextEditStyle != TextEditStyles.Standard);
            tb.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            if (Properties.Appearance.Options.UseTextOptions)
                tb.TextAlign = Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
    }

    /// <summary>Multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : this(new RepositoryItemMemoEdit()) { }
        public MemoEdit(RepositoryItem oProperties) : base(oProperties) { }
        protected override Control CreateInner() { return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }
    }

    /// <summary>Text editor with buttons (Properties.Buttons) that raise ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        public event ButtonPressedEventHandler ButtonClick;

        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
        public ButtonEdit(RepositoryItem oProperties) : base(oProperties) { }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        /// <summary>The buttons shown beside the text (ComboBox-based editors leave out the drop-down one).</summary>
        protected virtual IEnumerable<EditorButton> GetShownButtons()
        {
            return Properties.Buttons.Count > 0 ? Properties.Buttons : new EditorButtonCollection { new EditorButton() };
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            BuildButtons(GetShownButtons());
        }

        protected override void OnButtonPressed(EditorButton oButton)
        {
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(oButton);
            ButtonClick?.Invoke(this, e);
            Properties.RaiseButtonClick(this, e);
        }

        /// <summary>Raises ButtonClick as if the button of the given kind (or a new one of it) was pressed.</summary>
        protected void PressButtonOfKind(ButtonPredefines eKind)
        {
            OnButtonPressed(Properties.Buttons.Find(o => o.Kind == eKind) ?? new EditorButton(eKind));
        }
    }

    /// <summary>Base of the editors that open a drop-down; QueryPopUp may cancel it.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        public event CancelEventHandler QueryPopUp;

        public PopupBaseEdit(RepositoryItem oProperties) : base(oProperties)
        {
            oInner.DoubleClick += (s, e) => { if (Properties.ShowDropDown == ShowDropDown.DoubleClick) ShowPopup(); };
        }

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

        /// <summary>Asks QueryPopUp; true when the drop-down may open.</summary>
        protected bool CanPopup()
        {
            if (Properties.ReadOnly) return false;
            CancelEventArgs e = new CancelEventArgs();
            QueryPopUp?.Invoke(this, e);
            Properties.RaiseQueryPopUp(this, e);
            return !e.Cancel;
        }

        /// <summary>Opens the drop-down (after QueryPopUp).</summary>
        public void ShowPopup() { if (CanPopup()) OpenPopup(); }

        protected virtual void OpenPopup() { }

        protected override void OnButtonPressed(EditorButton oButton)
        {
            base.OnButtonPressed(oButton);
            if (oButton.Kind == ButtonPredefines.Combo || oButton.Kind == ButtonPredefines.DropDown || oButton.Kind == ButtonPredefines.Down) ShowPopup();
        }

        /// <summary>Shows a control below the editor as a drop-down; it is not disposed when it closes, as Mono's message loop may still use it.</summary>
        protected ToolStripDropDown ShowDropDownControl(Control oContent)
        {
            ToolStripDropDown oDrop = new ToolStripDropDown { Padding = Padding.Empty };
            oDrop.Items.Add(new ToolStripControlHost(oContent) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = oContent.Size });
            oDrop.Show(this, new Point(0, Height));
            return oDrop;
        }
    }

    /// <summary>Text whose drop-down button opens a multi-line box to edit it.</summary>
    public class MemoExEdit : PopupBaseEdit
    {
        public MemoExEdit() : this(new RepositoryItemMemoExEdit()) { }
        public MemoExEdit(RepositoryItem oProperties) : base(oProperties) { }

        protected override IEnumerable<EditorButton> GetShownButtons()
        {
            return Properties.Buttons.Count > 0 ? Properties.Buttons : new EditorButtonCollection { new EditorButton(ButtonPredefines.Combo) };
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (oInner is TextBox) ((TextBox)oInner).ReadOnly = true;
        }

        protected override void OpenPopup()
        {
            TextBox tbMemo = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Size = new Size(Math.Max(Width, 250), 150), Text = Convert.ToString(EditValue), ReadOnly = Properties.ReadOnly };
            ToolStripDropDown oDrop = ShowDropDownControl(tbMemo);
            oDrop.Closed += (s, e) => { if (!Properties.ReadOnly && tbMemo.Text != Convert.ToString(EditValue)) SetEditValue(tbMemo.Text, true); };
            tbMemo.Focus();
        }
    }

    #endregion

    #region Date and number editors

    /// <summary>Date editor: typed text is parsed when editing ends (ParseEditValue first); the drop-down is a calendar.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public DateEdit() : this(new RepositoryItemDateEdit()) { }
        public DateEdit(RepositoryItem oProperties) : base(oProperties)
        {
            oInner.KeyDown += (s, e) => { if (IsDisposed) return; if (e.KeyCode == Keys.Enter) { bTyping = false; OnTextCommitted(oInner.Text); ShowValueSafe(); } else if (e.KeyCode == Keys.Down && e.Alt) ShowPopup(); else bTyping = true; };
            oInner.Leave += (s, e) => { if (IsDisposed || !bTyping) return; bTyping = false; ShowValueSafe(); };
        }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        /// <summary>The value as a date (DateTime.MinValue when empty).</summary>
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override IEnumerable<EditorButton> GetShownButtons()
        {
            return Properties.Buttons.Count > 0 ? Properties.Buttons : new EditorButtonCollection { new EditorButton(ButtonPredefines.Combo) };
        }

        /// <summary>True from the user's first key (typing or selecting) until Enter or leaving: a value set meanwhile does not overwrite the typed text or its selection (as a mask keeps it).</summary>
        private bool bTyping;
        /// <summary>The typed text last taken as the value.</summary>
        private string sTaken;

        protected override void OnUserText(string sText) { bTyping = true; }

        protected override void OnTextSet(string sText) { bTyping = false; base.OnTextSet(sText); }

        protected override void OnTextCommitted(string sText)
        {
            if (sText == sTaken || sText == (IsEmpty(EditValue) ? "" : Properties.GetDisplayText(EditValue))) return;
            ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(sText);
            Properties.RaiseParseEditValue(this, e);
            object oValue = e.Value;
            if (!e.Handled && oValue is string)
            {
                DateTime dtValue;
                if (((string)oValue).Trim().Length == 0) oValue = null;
                else if (DateTime.TryParseExact((string)oValue, Properties.GetDateFormat(), null, System.Globalization.DateTimeStyles.None, out dtValue) || DateTime.TryParse((string)oValue, out dtValue)) oValue = dtValue;
                else { ShowValueSafe(); return; }
            }
            sTaken = sText;
            SetEditValue(oValue, true);
            ShowValueSafe();
        }

        protected override void ShowValue()
        {
            if (bTyping) return;
            oInner.Text = IsEmpty(EditValue) ? "" : Properties.GetDisplayText(EditValue);
            sTaken = null;
        }

        protected override void OpenPopup()
        {
            bTyping = false;
            MonthCalendar oCalendar = new MonthCalendar { MaxSelectionCount = 1, ShowToday = Properties.ShowToday };
            if (EditValue is DateTime) oCalendar.SetDate((DateTime)EditValue);
            ToolStripDropDown oDrop = ShowDropDownControl(oCalendar);
            oCalendar.DateSelected += (s, e) =>
            {
                DateTime dtOld = EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue;
                oDrop.Close();
                SetEditValue(e.Start.Date + dtOld.TimeOfDay, true);
            };
        }
    }

    /// <summary>Number editor (NumericUpDown); the value is a decimal and follows the typed number.</summary>
    public class SpinEdit : ButtonEdit
    {
        public event EventHandler ValueChanged;

        public SpinEdit() : this(new RepositoryItemSpinEdit()) { }
        public SpinEdit(RepositoryItem oProperties) : base(oProperties)
        {
            ((NumericUpDown)oInner).ValueChanged += (s, e) => { if (!IsLoading) SetEditValue(((NumericUpDown)oInner).Value, true); };
            oInner.TextChanged += (s, e) => { decimal d; if (!IsLoading && decimal.TryParse(oInner.Text, out d)) SetEditValue(d, true); };
        }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

        public decimal Value { get { return IsEmpty(EditValue) ? 0 : Convert.ToDecimal(EditValue); } set { EditValue = value; } }

        protected override Control CreateInner() { return new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, TextAlign = HorizontalAlignment.Right }; }
        /// <summary>
        /// No buttons are shown at all: the NumericUpDown's own arrows stand in for the spin
        /// button, and any buttons added to Properties.Buttons stay hidden, whereas DevExpress's
        /// SpinEdit draws the buttons of Properties.Buttons beside its text.
        /// </summary>
        protected override IEnumerable<EditorButton> GetShownButtons() { return new EditorButton[0]; }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            NumericUpDown oSpin = (NumericUpDown)oInner;
            bool bLimits = Properties.MinValue != 0 || Properties.MaxValue != 0;
            oSpin.Minimum = bLimits ? Properties.MinValue : decimal.MinValue;
            oSpin.Maximum = bLimits ? Properties.MaxValue : decimal.MaxValue;
            // Two decimal places are fixed whenever IsFloatValue is set, and none otherwise; in
            // DevExpress the precision shown comes from the editor's display format or mask
            // instead.
            oSpin.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            oSpin.Increment = Properties.Increment;
            oSpin.ReadOnly = Properties.ReadOnly;
            oSpin.InterceptArrowKeys = !Properties.ReadOnly;
        }

        protected override void ShowValue()
        {
            NumericUpDown oSpin = (NumericUpDown)oInner;
            decimal dValue = 0;
            if (!IsEmpty(EditValue)) decimal.TryParse(Convert.ToString(EditValue), out dValue);
            oSpin.Value = Math.Max(oSpin.Minimum, Math.Min(oSpin.Maximum, dValue));
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            ValueChanged?.Invoke(this, e);
            Properties.RaiseValueChanged(this, e);
        }
    }

    #endregion

    #region List editors

    /// <summary>Combo box editor (ComboBox): free text unless TextEditStyle says otherwise, choices from Properties.Items.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public event EventHandler SelectedValueChanged;

        public ComboBoxEdit() : this(new RepositoryItemComboBox()) { }
        public ComboBoxEdit(RepositoryItem oProperties) : base(oProperties)
        {
            ComboBox cbo = (ComboBox)oInner;
            cbo.DropDown += (s, e) =>
            {
                if (IsLoading) return;
                if (!CanPopup()) { BeginInvoke(new Action(() => cbo.DroppedDown = false)); return; }
                FillItems();
            };
            cbo.SelectionChangeCommitted += (s, e) => { if (!IsLoading) { SetEditValue(GetItemValue(cbo.SelectedItem), true); OnSelectedValueChanged(); } };
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public int SelectedIndex { get { return ((ComboBox)oInner).SelectedIndex; } set { ((ComboBox)oInner).SelectedIndex = value; EditValue = GetItemValue(((ComboBox)oInner).SelectedItem); } }
        public object SelectedItem { get { return ((ComboBox)oInner).SelectedItem; } }

        protected override Control CreateInner() { return new ComboBox { FlatStyle = FlatStyle.System }; }

        /// <summary>Leaves out the drop-down button: the ComboBox has its own arrow.</summary>
        protected override IEnumerable<EditorButton> GetShownButtons()
        {
            return Properties.Buttons.FindAll(o => o.Kind != ButtonPredefines.Combo && o.Kind != ButtonPredefines.DropDown);
        }

        /// <summary>The objects listed in the drop-down.</summary>
        protected virtual IEnumerable<object> GetItems() { return Properties.Items; }

        /// <summary>The edit value a listed object stands for.</summary>
        protected virtual object GetItemValue(object oItem) { return oItem; }

        protected void FillItems()
        {
            ComboBox cbo = (ComboBox)oInner;
            cbo.BeginUpdate();
            try
            {
                cbo.Items.Clear();
                foreach (object oItem in GetItems()) cbo.Items.Add(oItem);
            }
            finally { cbo.EndUpdate(); }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ComboBox cbo = (ComboBox)oInner;
            cbo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly && !(this is ImageComboBoxEdit) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            cbo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            if (cbo.DropDownStyle == ComboBoxStyle.DropDown && Properties.MaxLength > 0) cbo.MaxLength = Properties.MaxLength;
            ShowValue();
        }

        protected override void ShowValue()
        {
            ComboBox cbo = (ComboBox)oInner;
            FillItems();
            int iIndex = -1;
            for (int i = 0; i < cbo.Items.Count && !IsEmpty(EditValue); i++)
                if (Equals(GetItemValue(cbo.Items[i]), EditValue) || Convert.ToString(GetItemValue(cbo.Items[i])) == Convert.ToString(EditValue)) { iIndex = i; break; }
            cbo.SelectedIndex = iIndex;
            if (iIndex < 0 && cbo.DropDownStyle == ComboBoxStyle.DropDown) cbo.Text = IsEmpty(EditValue) ? "" : Properties.GetDisplayText(EditValue);
        }

        protected override void OnUserText(string sText) { }

        protected override void OnTextSet(string sText)
        {
            if (IsLoading) return;
            ComboBox cbo = (ComboBox)oInner;
            int iIndex = cbo.FindStringExact(sText);
            SetEditValue(iIndex >= 0 ? GetItemValue(cbo.Items[iIndex]) : (string.IsNullOrEmpty(sText) ? null : sText), false);
        }

        protected override void CommitText()
        {
            ComboBox cbo = (ComboBox)oInner;
            if (cbo.DropDownStyle == ComboBoxStyle.DropDown && cbo.SelectedIndex < 0 && cbo.Text != Convert.ToString(EditValue)) SetEditValue(cbo.Text.Length == 0 ? null : cbo.Text, true);
        }

        protected override void OnLeave(EventArgs e)
        {
            CommitText();
            base.OnLeave(e);
        }

        protected virtual void OnSelectedValueChanged()
        {
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseSelectedValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>Combo box of ImageComboBoxItems: shows Description (and image), EditValue is the item's Value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() : this(new RepositoryItemImageComboBox()) { }
        public ImageComboBoxEdit(RepositoryItem oProperties) : base(oProperties)
        {
            ComboBox cbo = (ComboBox)oInner;
            cbo.DrawMode = DrawMode.OwnerDrawFixed;
            cbo.DrawItem += Combo_DrawItem;
        }

        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }

        protected override IEnumerable<object> GetItems() { return Properties.Items; }
        protected override object GetItemValue(object oItem) { return oItem is ImageComboBoxItem ? ((ImageComboBoxItem)oItem).Value : oItem; }

        private void Combo_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            ImageComboBoxItem oItem = ((ComboBox)sender).Items[e.Index] as ImageComboBoxItem;
            int iX = e.Bounds.X + 2;
            ImageList oImages = Properties.SmallImages;
            if (oItem != null && oImages != null && oItem.ImageIndex >= 0 && oItem.ImageIndex < oImages.Images.Count)
            {
                e.Graphics.DrawImage(oImages.Images[oItem.ImageIndex], iX, e.Bounds.Y + (e.Bounds.Height - oImages.ImageSize.Height) / 2);
                iX += oImages.ImageSize.Width + 3;
            }
            TextRenderer.DrawText(e.Graphics, Convert.ToString(oItem), e.Font, new Point(iX, e.Bounds.Y + 1), e.ForeColor);
        }
    }

    /// <summary>Lookup editor: choices are the DataSource rows shown by DisplayMember; EditValue is the ValueMember.</summary>
    public class LookUpEdit : PopupBaseEdit
    {
        /// <summary>A listed row: its key value and shown text.</summary>
        private class LookUpEntry
        {
            public object Value; public string Text;
            public override string ToString() { return Text; }
        }

        public LookUpEdit() : this(new RepositoryItemLookUpEdit()) { }
        public LookUpEdit(RepositoryItem oProperties) : base(oProperties)
        {
            ComboBox cbo = (ComboBox)oInner;
            cbo.DropDown += (s, e) => { if (!IsLoading && !CanPopup()) BeginInvoke(new Action(() => cbo.DroppedDown = false)); };
            cbo.SelectionChangeCommitted += (s, e) => { if (!IsLoading) SetEditValue((cbo.SelectedItem as LookUpEntry)?.Value, true); };
        }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        protected override Control CreateInner() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.System }; }
        protected override IEnumerable<EditorButton> GetShownButtons() { return Properties.Buttons.FindAll(o => o.Kind != ButtonPredefines.Combo && o.Kind != ButtonPredefines.DropDown); }
        protected override void OnUserText(string sText) { }

        protected override void ShowValue()
        {
            ComboBox cbo = (ComboBox)oInner;
            cbo.Items.Clear();
            int iIndex = -1;
            foreach (object oRow in Properties.GetRows())
            {
                LookUpEntry oEntry = new LookUpEntry { Value = RepositoryItemLookUpEdit.GetMemberValue(oRow, Properties.ValueMember), Text = Convert.ToString(RepositoryItemLookUpEdit.GetMemberValue(oRow, Properties.DisplayMember)) };
                int i = cbo.Items.Add(oEntry);
                if (iIndex < 0 && !IsEmpty(EditValue) && (Equals(oEntry.Value, EditValue) || Convert.ToString(oEntry.Value) == Convert.ToString(EditValue))) iIndex = i;
            }
            cbo.SelectedIndex = iIndex;
        }

        protected override void OnTextSet(string sText)
        {
            if (IsLoading) return;
            ComboBox cbo = (ComboBox)oInner;
            int iIndex = cbo.FindStringExact(sText);
            SetEditValue(iIndex >= 0 ? ((LookUpEntry)cbo.Items[iIndex]).Value : null, false);
        }
    }

    #endregion

    #region Other editors

    /// <summary>Check box editor: EditValue is Properties.ValueChecked or ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public CheckEdit() : this(new RepositoryItemCheckEdit()) { }
        public CheckEdit(RepositoryItem oProperties) : base(oProperties)
        {
            ((CheckBox)oInner).CheckedChanged += (s, e) => { if (!IsLoading) SetEditValue(((CheckBox)oInner).Checked ? Properties.ValueChecked : Properties.ValueUnchecked, true); };
            base.LoadValue(Properties.ValueUnchecked);
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public bool Checked
        {
            get { return Properties.IsChecked(EditValue); }
            set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        }

        protected override Control CreateInner() { return new CheckBox { AutoCheck = true }; }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            CheckBox chk = (CheckBox)oInner;
            chk.Text = Properties.Caption;
            chk.AutoCheck = !Properties.ReadOnly;
            chk.Appearance = System.Windows.Forms.Appearance.Normal;
        }

        protected override void ShowValue() { ((CheckBox)oInner).Checked = Checked; }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            if (Checked && Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control oSibling in Parent.Controls)
                {
                    CheckEdit chkOther = oSibling as CheckEdit;
                    if (chkOther != null && chkOther != this && chkOther.Properties.RadioGroupIndex == Properties.RadioGroupIndex && chkOther.Checked) chkOther.Checked = false;
                }
            CheckedChanged?.Invoke(this, e);
            CheckStateChanged?.Invoke(this, e);
            Properties.RaiseCheckStateChanged(this, e);
        }
    }

    /// <summary>Group of radio buttons, one per Properties.Items entry; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        public event EventHandler SelectedIndexChanged;

        public RadioGroup() : this(new RepositoryItemRadioGroup()) { }
        public RadioGroup(RepositoryItem oProperties) : base(oProperties) { }

        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public int SelectedIndex
        {
            get { return Properties.Items.FindIndex(o => Equals(o.Value, EditValue)); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override Control CreateInner() { return new FlowLayoutPanel { WrapContents = false, AutoScroll = true }; }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            oInner.Controls.Clear();
            foreach (RadioGroupItem oItem in Properties.Items)
            {
                RadioGroupItem oThis = oItem;
                RadioButton rb = new RadioButton { Text = oItem.Description, AutoSize = true, Enabled = oItem.Enabled && !Properties.ReadOnly, Tag = oItem };
                rb.CheckedChanged += (s, e) => { if (!IsLoading && rb.Checked) SetEditValue(oThis.Value, true); };
                oInner.Controls.Add(rb);
            }
            ShowValue();
        }

        protected override void ShowValue()
        {
            foreach (Control rb in oInner.Controls) ((RadioButton)rb).Checked = Equals(((RadioGroupItem)rb.Tag).Value, EditValue);
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            SelectedIndexChanged?.Invoke(this, e);
            Properties.RaiseSelectedIndexChanged(this, e);
        }
    }

    /// <summary>Progress bar showing a 0..100 value.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() : this(new RepositoryItemProgressBar()) { }
        public ProgressBarControl(RepositoryItem oProperties) : base(oProperties) { }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        protected override Control CreateInner() { return new ProgressBar(); }

        protected override void ShowValue()
        {
            ProgressBar pb = (ProgressBar)oInner;
            pb.Minimum = Properties.Minimum; pb.Maximum = Math.Max(Properties.Minimum + 1, Properties.Maximum);
            double dValue = 0;
            if (!IsEmpty(EditValue)) double.TryParse(Convert.ToString(EditValue), out dValue);
            pb.Value = (int)Math.Max(pb.Minimum, Math.Min(pb.Maximum, dValue));
        }
    }

    /// <summary>Rich text editor (RichTextBox); HTML values are shown as their plain text.</summary>
    public class RichTextEdit : BaseEdit
    {
        public RichTextEdit() : this(new RepositoryItemRichTextEdit()) { }
        public RichTextEdit(RepositoryItem oProperties) : base(oProperties)
        {
            oInner.TextChanged += (s, e) => { if (!IsLoading) SetEditValue(Properties.DocumentFormat == DevExpress.XtraRichEdit.DocumentFormat.Rtf ? ((RichTextBox)oInner).Rtf : oInner.Text, true); };
        }

        public new RepositoryItemRichTextEdit Properties { get { return (RepositoryItemRichTextEdit)base.Properties; } }
        protected override Control CreateInner() { return new RichTextBox { BorderStyle = System.Windows.Forms.BorderStyle.None }; }

        protected override void ApplyProperties() { base.ApplyProperties(); ((RichTextBox)oInner).ReadOnly = Properties.ReadOnly; }

        protected override void ShowValue()
        {
            string sValue = IsEmpty(EditValue) ? "" : Convert.ToString(EditValue);
            // Only a value that starts with an RTF header keeps its formatting; any other value,
            // HTML included, becomes plain text here, whereas DevExpress's rich text editor shows
            // HTML with its formatting.
            if (sValue.StartsWith(@"{\rtf")) ((RichTextBox)oInner).Rtf = sValue;
            else oInner.Text = DevExpress.XtraRichEdit.RichEditText.ToPlainText(sValue);
        }
    }

    /// <summary>Zoom slider (TrackBar); Value within Properties.Minimum..Maximum.</summary>
    public class ZoomTrackBarControl : BaseEdit, ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        public event EventHandler ValueChanged;

        public ZoomTrackBarControl() : this(new RepositoryItemZoomTrackBar()) { }
        public ZoomTrackBarControl(RepositoryItem oProperties) : base(oProperties)
        {
            ((TrackBar)oInner).ValueChanged += (s, e) => { if (!IsLoading) SetEditValue(((TrackBar)oInner).Value, true); };
            base.LoadValue(0);
        }

        public new RepositoryItemZoomTrackBar Properties { get { return (RepositoryItemZoomTrackBar)base.Properties; } }

        public int Value { get { return IsEmpty(EditValue) ? 0 : Convert.ToInt32(EditValue); } set { EditValue = value; } }

        protected override Control CreateInner() { return new TrackBar { TickStyle = TickStyle.None, AutoSize = false }; }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            TrackBar tb = (TrackBar)oInner;
            tb.Minimum = Properties.Minimum; tb.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            ShowValue();
        }

        protected override void ShowValue()
        {
            TrackBar tb = (TrackBar)oInner;
            tb.Value = Math.Max(tb.Minimum, Math.Min(tb.Maximum, Value));
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }

    #endregion

    #region Plain controls

    /// <summary>Push button.</summary>
    public class SimpleButton : Button { }

    /// <summary>Form of the skinned look; a plain Form here.</summary>
    public class XtraForm : Form { }

    #endregion
}
