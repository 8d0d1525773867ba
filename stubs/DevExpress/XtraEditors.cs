// Stand-in for DevExpress.XtraEditors: the form, label, button, check box, text box, group box,
// progress bar, hyperlink and radio group editors, built on plain System.Windows.Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter }

    public class XtraForm : Form { }

    public class LabelControl : Label
    {
        private string toolTip;

        public LabelControl()
        {
            Appearance = new AppearanceObject(() => Font);
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.FontSet) Font = Appearance.Font;
                TextAlign = Appearance.GetContentAlignment();
            };
        }

        public AppearanceObject Appearance { get; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; EditorToolTip.Set(this, value); }
        }

        private bool fitting;

        // Grows (never shrinks) to show its text: at least one line high, and a label sized for
        // one line that does not wrap as wide as its text. Mono draws nothing in a label lower
        // than a line, and its fonts are wider than the ones the forms were laid out with.
        private void FitText()
        {
            if (fitting || AutoSize || Appearance == null) return;
            fitting = true;
            try
            {
                Size need = new Size(0, Font.Height + 3);
                bool oneLine = Height < 2 * Font.Height;
                if (oneLine && !AutoEllipsis && Appearance.TextOptions.WordWrap != WordWrap.Wrap && Text.Length > 0)
                {
                    Size m = TextRenderer.MeasureText(Text, Font);
                    need = new Size(m.Width + Padding.Horizontal + 4, Math.Max(need.Height, m.Height + 3));
                }
                if (need.Width > Width || need.Height > Height)
                    Size = new Size(Math.Max(Width, need.Width), Math.Max(Height, need.Height));
            }
            finally
            {
                fitting = false;
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitText(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitText(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitText(); }
    }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;

        public SimpleButton()
        {
            Appearance = new AppearanceObject(() => Font);
            Appearance.Changed += (s, e) => { if (Appearance.FontSet) Font = Appearance.Font; };
            LookAndFeel = new LookAndFeelSettings();
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public AppearanceObject Appearance { get; }
        public LookAndFeelSettings LookAndFeel { get; }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                bool top = value == ImageLocation.TopCenter;
                TextImageRelation = top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                ImageAlign = top ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
                TextAlign = top ? ContentAlignment.BottomCenter : ContentAlignment.MiddleCenter;
            }
        }

        public class LookAndFeelSettings
        {
            public string SkinName { get; set; }
        }
    }

    /// <summary>
    /// Check box. With Properties.CheckStyle = Radio, the CheckEdits of one parent that share a
    /// RadioGroupIndex behave as radio buttons: checking one unchecks the others first.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
        public object MenuManager { get; set; }

        internal bool IsRadio => Properties.CheckStyle == CheckStyles.Radio;

        /// <summary>A user's click on the box (mouse or space bar end here).</summary>
        internal void ClickByUser() => OnClick(EventArgs.Empty);

        protected override void OnClick(EventArgs e)
        {
            if (IsRadio && Checked) return;     // a checked radio stays checked
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (IsRadio && Checked && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    if (c != this && c is CheckEdit other && other.IsRadio
                        && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!IsRadio) return;
            // paint a round glyph over the square one
            Rectangle box = new Rectangle(0, (Height - 13) / 2, 14, 14);
            using (SolidBrush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, box);
            ControlPaint.DrawRadioButton(e.Graphics, new Rectangle(0, box.Y, 13, 13),
                Checked ? ButtonState.Checked : ButtonState.Normal);
        }
    }

    public class TextEdit : TextBox
    {
        private string toolTip;

        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }
        public object MenuManager { get; set; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; EditorToolTip.Set(this, value); }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public Image CaptionImage { get; set; }
        public GroupElementLocation CaptionImageLocation { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar(this);
        }

        public RepositoryItemProgressBar Properties { get; }
        public object MenuManager { get; set; }

        /// <summary>The bar's value, kept within Minimum..Maximum.</summary>
        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public object EditValue
        {
            get { return Position; }
            set { Position = Convert.ToInt32(value ?? 0); }
        }
    }

    /// <summary>
    /// A link showing Properties.Caption (or else the EditValue). A click raises OpenLink, whose
    /// handler may change e.EditValue; the link is then started.
    /// </summary>
    public class HyperLinkEdit : Control
    {
        private object editValue;

        public HyperLinkEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Properties = new RepositoryItemHyperLinkEdit(this);
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
        }

        public RepositoryItemHyperLinkEdit Properties { get; }

        public event OpenLinkEventHandler OpenLink;

        public object EditValue
        {
            get { return editValue; }
            set { editValue = value; Invalidate(); }
        }

        internal string DisplayText => string.IsNullOrEmpty(Properties.Caption) ? editValue?.ToString() ?? "" : Properties.Caption;

        /// <summary>A user's click on the link.</summary>
        internal void ClickLink()
        {
            OpenLinkEventArgs e = new OpenLinkEventArgs(EditValue);
            OpenLink?.Invoke(this, e);
            string link = e.EditValue?.ToString();
            if (string.IsNullOrEmpty(link)) return;
            try
            {
                // Mono's shell execute does not hand addresses on, so on Unix the desktop's
                // opener is started directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + link + "\"");
                else
                    Process.Start(link);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Link '{0}' could not be opened: {1}", link, ex.Message));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ClickLink();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font f = new Font(Font, Font.Style | FontStyle.Underline))
                TextRenderer.DrawText(e.Graphics, DisplayText, f, ClientRectangle, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A radio button for each added item, stacked evenly; SelectedIndex is -1 until one is chosen.</summary>
    public class RadioGroup : Control
    {
        private readonly List<RadioButton> buttons = new List<RadioButton>();

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public RepositoryItemRadioGroup Properties { get; }

        public int SelectedIndex { get; private set; } = -1;

        internal void AddButton(string text)
        {
            int index = buttons.Count;
            RadioButton b = new RadioButton { Text = text, AutoCheck = true };
            b.CheckedChanged += (s, e) => { if (b.Checked) SelectedIndex = index; };
            buttons.Add(b);
            Controls.Add(b);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (buttons.Count == 0) return;
            int h = ClientSize.Height / buttons.Count;
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].SetBounds(6, i * h, Math.Max(0, ClientSize.Width - 8), h);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat }
    public enum CheckStyles { Standard, Radio }

    /// <summary>A choice of a RadioGroup; the group tells choices by their place, not by value.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Description = description;
        }

        public string Description { get; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }
    public enum AutoCompleteType { Default }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Mask;

    /// <summary>The .Properties object of an editor; settings are passed on to the owning control.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        internal readonly Control owner;

        internal RepositoryItem(Control owner)
        {
            this.owner = owner;
            Appearance = new AppearanceObject(() => owner.Font);
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; }
        public bool AutoHeight { get; set; } = true;

        public string AccessibleDescription
        {
            get { return owner.AccessibleDescription; }
            set { owner.AccessibleDescription = value; }
        }

        public string AccessibleName
        {
            get { return owner.AccessibleName; }
            set { owner.AccessibleName = value; }
        }

        internal virtual void ApplyAppearance()
        {
            if (Appearance.FontSet) owner.Font = Appearance.Font;
            if (Appearance.Options.UseBackColor) owner.BackColor = Appearance.BackColor;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private BorderStyles borderStyle;

        internal RepositoryItemTextEdit(Control owner) : base(owner) { }

        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; if (owner is TextBoxBase t) t.ReadOnly = value; }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                if (owner is TextBox t)
                    t.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                        : value == BorderStyles.Flat ? System.Windows.Forms.BorderStyle.FixedSingle
                        : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        private string caption;
        private bool useParentBackground;

        internal RepositoryItemHyperLinkEdit(Control owner) : base(owner) { }

        public string Caption
        {
            get { return caption; }
            set { caption = value; owner.Invalidate(); }
        }

        public bool UseParentBackground
        {
            get { return useParentBackground; }
            set { useParentBackground = value; ApplyAppearance(); }
        }

        internal override void ApplyAppearance()
        {
            base.ApplyAppearance();
            if (useParentBackground) owner.BackColor = Color.Transparent;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private CheckStyles checkStyle;

        internal RepositoryItemCheckEdit(Control owner) : base(owner) { }

        /// <summary>The text beside the box.</summary>
        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public bool AutoWidth
        {
            get { return owner.AutoSize; }
            set { owner.AutoSize = value; }
        }

        public CheckStyles CheckStyle
        {
            get { return checkStyle; }
            set { checkStyle = value; owner.Invalidate(); }
        }

        public int RadioGroupIndex { get; set; } = -1;
        public string DisplayValueChecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public string DisplayValueUnchecked { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private ProgressBar Bar => (ProgressBar)owner;

        internal RepositoryItemProgressBar(Control owner) : base(owner) { }

        public int Minimum
        {
            get { return Bar.Minimum; }
            set { Bar.Minimum = value; }
        }

        public int Maximum
        {
            get { return Bar.Maximum; }
            set { Bar.Maximum = value; }
        }

        public int Step
        {
            get { return Bar.Step; }
            set { Bar.Step = value; }
        }

        public bool ShowTitle { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        internal RepositoryItemRadioGroup(RadioGroup owner) : base(owner)
        {
            Items = new RadioGroupItemCollection(owner);
        }

        public RadioGroupItemCollection Items { get; }
    }

    /// <summary>The choices of a RadioGroup; each added one shows as a radio button.</summary>
    public class RadioGroupItemCollection
    {
        private readonly RadioGroup owner;
        internal RadioGroupItemCollection(RadioGroup owner) { this.owner = owner; }

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem i in items) owner.AddButton(i.Description);
        }
    }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    /// <summary>The ToolTip behind the editors' string ToolTip property.</summary>
    internal static class EditorToolTip
    {
        private static ToolTip tip;

        internal static void Set(Control c, string text)
        {
            if (tip == null) tip = new ToolTip();
            tip.SetToolTip(c, text);
        }
    }
}
