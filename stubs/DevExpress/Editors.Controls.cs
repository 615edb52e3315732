// Stand-in for DevExpress.XtraEditors.Controls (editor enums, buttons, items, event args): only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    #region Enums

    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    /// <summary>
    /// This stub lists only some of the button kinds DevExpress defines (the spin kinds are
    /// absent), so a kind cast from a number may not match the library's.
    /// </summary>
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Combo, Ellipsis, Delete, DropDown, Search, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum CheckStyles { Standard, Radio }
    public enum EditValueChangedFiringMode { Default, Buffered }

    #endregion

    #region Buttons and items

    /// <summary>A button shown in a button editor; ButtonClick hands it to the handler.</summary>
    public class EditorButton
    {
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public Image Image { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool EnableImageTransparency { get; set; }

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines eKind) { Kind = eKind; }
        public EditorButton(ButtonPredefines eKind, string sCaption, int iWidth, bool bEnabled, bool bVisible, bool bIsLeft, ImageLocation eImageLocation,
            Image oImage, KeyShortcut oShortcut, AppearanceObject oAppearance, string sToolTip, object oTag, SuperToolTip oSuperTip, bool bEnableImageTransparency)
        {
            Kind = eKind; Caption = sCaption; Width = iWidth; Enabled = bEnabled; Visible = bVisible; IsLeft = bIsLeft; ImageLocation = eImageLocation;
            Image = oImage; Shortcut = oShortcut; Appearance = oAppearance ?? new AppearanceObject(); ToolTip = sToolTip; Tag = oTag; SuperTip = oSuperTip;
            EnableImageTransparency = bEnableImageTransparency;
        }

        /// <summary>Text shown on the button face.</summary>
        public string GetFaceText()
        {
            if (!string.IsNullOrEmpty(Caption)) return Caption;
            switch (Kind)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "▼";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "×";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Left: return "<";
                case ButtonPredefines.Right: return ">";
                case ButtonPredefines.Up: return "▲";
                default: return "...";
            }
        }
    }

    /// <summary>The buttons of a button editor.</summary>
    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] arrButtons) { base.AddRange(arrButtons); }
    }

    /// <summary>An entry of an image combo box: shown Description (and image), stored Value.</summary>
    public class ImageComboBoxItem
    {
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;

        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string sDescription) : this(sDescription, sDescription, -1) { }
        public ImageComboBoxItem(string sDescription, object oValue) : this(sDescription, oValue, -1) { }
        public ImageComboBoxItem(string sDescription, object oValue, int iImageIndex) { Description = sDescription; Value = oValue; ImageIndex = iImageIndex; }
        public ImageComboBoxItem(object oValue, int iImageIndex) : this(Convert.ToString(oValue), oValue, iImageIndex) { }

        public override string ToString() { return Description ?? Convert.ToString(Value); }
    }

    /// <summary>The entries of an image combo box.</summary>
    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] arrItems) { base.AddRange(arrItems); }
        public void Add(string sDescription, object oValue, int iImageIndex) { Add(new ImageComboBoxItem(sDescription, oValue, iImageIndex)); }

        /// <summary>The entry whose Value equals the value (compared as text when the types differ), or null.</summary>
        public ImageComboBoxItem GetItem(object oValue)
        {
            if (oValue == null || oValue is DBNull) return null;
            return Find(o => Equals(o.Value, oValue)) ?? Find(o => o.Value != null && Convert.ToString(o.Value) == Convert.ToString(oValue));
        }
    }

    /// <summary>The entries of a combo box (plain objects).</summary>
    public class ComboBoxItemCollection : List<object>
    {
        public void AddRange(object[] arrItems) { base.AddRange(arrItems); }
    }

    /// <summary>A choice of a radio group: stored Value, shown Description.</summary>
    public class RadioGroupItem
    {
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public RadioGroupItem() { }
        public RadioGroupItem(object oValue, string sDescription) { Value = oValue; Description = sDescription; }
        public override string ToString() { return Description; }
    }

    /// <summary>The choices of a radio group.</summary>
    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] arrItems) { base.AddRange(arrItems); }
    }

    #endregion

    #region Event args

    /// <summary>A button of a button editor was pressed.</summary>
    public class ButtonPressedEventArgs : EventArgs
    {
        public EditorButton Button { get; }
        public ButtonPressedEventArgs(EditorButton oButton) { Button = oButton; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>An edit value is about to change; Cancel keeps the old one.</summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public object OldValue { get; }
        public object NewValue { get; set; }
        public ChangingEventArgs(object oOldValue, object oNewValue) { OldValue = oOldValue; NewValue = oNewValue; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>Conversion of typed text to an edit value (ParseEditValue) or back (FormatEditValue).</summary>
    public class ConvertEditValueEventArgs : EventArgs
    {
        public object Value { get; set; }
        public bool Handled { get; set; }
        public ConvertEditValueEventArgs(object oValue) { Value = oValue; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    /// <summary>An entered value was refused; the handler chooses what happens.</summary>
    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public object Value { get; }
        public string ErrorText { get; set; }
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
        public InvalidValueExceptionEventArgs(string sErrorText, object oValue) { ErrorText = sErrorText; Value = oValue; }
        public InvalidValueExceptionEventArgs(string sErrorText, object oValue, Exception oException) : this(sErrorText, oValue) { Exception = oException; }
    }
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    /// <summary>A container (grid, tree) asks to validate the value of its active editor.</summary>
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
        public BaseContainerValidateEditorEventArgs(object oValue) { Value = oValue; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    #endregion
}
