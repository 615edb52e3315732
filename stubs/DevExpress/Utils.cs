// Stand-in for DevExpress.Utils (appearance, formatting and tooltip types): plain WinForms-based code, only what WorkBreakdown uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    #region Enums

    /// <summary>Three-state boolean used by option properties.</summary>
    public enum DefaultBoolean { True, False, Default }

    /// <summary>How a FormatInfo applies its FormatString.</summary>
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>Horizontal text alignment.</summary>
    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>Vertical text alignment.</summary>
    public enum VertAlignment { Default, Top, Center, Bottom }

    /// <summary>Text wrapping of an appearance.</summary>
    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Side of a control a tooltip or element is placed at.</summary>
    public enum Locations { Default, Left, Top, Right, Bottom }

    #endregion

    #region Appearance

    /// <summary>Which appearance settings are in force.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }

    /// <summary>Text layout settings of an appearance.</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }

        /// <summary>Maps the settings to a StringFormat for drawing.</summary>
        public StringFormat GetStringFormat()
        {
            StringFormat oFormat = new StringFormat();
            oFormat.Alignment = HAlignment == HorzAlignment.Far ? StringAlignment.Far : HAlignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            oFormat.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap != WordWrap.Wrap) oFormat.FormatFlags |= StringFormatFlags.NoWrap;
            return oFormat;
        }
    }

    /// <summary>Colours, font and text layout of an element. Setting a value switches on its Use flag.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceObject
    {
        private Color oBackColor = Color.Empty, oForeColor = Color.Empty;
        private Font oFont;
        private Image oImage;

        /// <summary>Font used where an appearance has none.</summary>
        public static Font DefaultFont { get; set; } = Control.DefaultFont;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor { get { return oBackColor; } set { oBackColor = value; Options.UseBackColor = !value.IsEmpty; } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get { return oForeColor; } set { oForeColor = value; Options.UseForeColor = !value.IsEmpty; } }
        public Font Font { get { return oFont ?? DefaultFont; } set { oFont = value; Options.UseFont = value != null; } }
        public Image Image { get { return oImage; } set { oImage = value; Options.UseImage = value != null; } }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }

        /// <summary>Copies every setting of another appearance.</summary>
        public void Assign(AppearanceObject oSource)
        {
            if (oSource == null) return;
            oBackColor = oSource.oBackColor; oForeColor = oSource.oForeColor; oFont = oSource.oFont; oImage = oSource.oImage;
            BackColor2 = oSource.BackColor2; BorderColor = oSource.BorderColor; GradientMode = oSource.GradientMode;
            Options.UseBackColor = oSource.Options.UseBackColor; Options.UseForeColor = oSource.Options.UseForeColor;
            Options.UseFont = oSource.Options.UseFont; Options.UseImage = oSource.Options.UseImage; Options.UseTextOptions = oSource.Options.UseTextOptions;
            TextOptions.HAlignment = oSource.TextOptions.HAlignment; TextOptions.VAlignment = oSource.TextOptions.VAlignment; TextOptions.WordWrap = oSource.TextOptions.WordWrap;
        }

        /// <summary>Applies the set colours and font to a WinForms control.</summary>
        public void ApplyTo(Control oControl)
        {
            if (oControl == null) return;
            if (Options.UseBackColor && !oBackColor.IsEmpty) oControl.BackColor = oBackColor;
            if (Options.UseForeColor && !oForeColor.IsEmpty) oControl.ForeColor = oForeColor;
            if (Options.UseFont && oFont != null) oControl.Font = oFont;
        }

        public void Reset() { Assign(new AppearanceObject()); }
    }

    /// <summary>Appearance that designers serialize (editor buttons).</summary>
    public class SerializableAppearanceObject : AppearanceObject { }

    /// <summary>Default colours of the control look.</summary>
    public class AppearanceDefault
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AppearanceDefault(Color oForeColor, Color oBackColor) { ForeColor = oForeColor; BackColor = oBackColor; }

        /// <summary>Colours of an ordinary control.</summary>
        public static AppearanceDefault Control { get { return new AppearanceDefault(SystemColors.ControlText, SystemColors.Control); } }
    }

    #endregion

    #region Formatting

    /// <summary>Display/edit format of a value: FormatType picks how FormatString is applied.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }

        /// <summary>Formats a value as text.</summary>
        public string GetDisplayText(object oValue)
        {
            if (oValue == null || oValue is DBNull) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && oValue is IFormattable)
            {
                try
                {
                    string sFormat = FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
                    return string.Format(Format, sFormat, oValue);
                }
                catch (FormatException) { }
            }
            return Convert.ToString(oValue, Format ?? System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Keyboard shortcut of an editor button.</summary>
    public class KeyShortcut
    {
        public Keys Key { get; }
        public KeyShortcut(Keys eKey) { Key = eKey; }
        public static KeyShortcut Empty { get { return new KeyShortcut(Keys.None); } }
    }

    #endregion

    #region Mouse

    /// <summary>Mouse event arguments that can be marked handled.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
        public DXMouseEventArgs(MouseButtons eButtons, int iClicks, int iX, int iY, int iDelta) : base(eButtons, iClicks, iX, iY, iDelta) { }

        /// <summary>Wraps a plain MouseEventArgs (returns it as is when it already is one).</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    #endregion
}
