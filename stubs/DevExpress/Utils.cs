// Stand-in for DevExpress.Utils (appearance settings, alignment enums, tool-tip controller) on
// System.Windows.Forms; also declares the DevExpress namespaces the program imports but uses nothing from.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap }
    /// <summary>
    /// Lacks the False member that DevExpress's DefaultBoolean has.
    /// </summary>
    public enum DefaultBoolean { Default, True }
    public enum GroupElementLocation { Default, BeforeText }
    public enum ToolTipType { Default, SuperTip }
    public enum ToolTipLocation { Default, BottomLeft, RightTop }

    /// <summary>One line of a SuperToolTip; the title and separator items derive from it.</summary>
    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool ShowBeak { get; set; }
        public bool Rounded { get; set; }
        public int RoundRadius { get; set; }
    }

    /// <summary>Shows the text of a SuperToolTip at a control through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        private ToolTip tip;
        private Control hintControl;

        public ToolTipController(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Rounded and InitialDelay are only stored here, as are CloseOnClick and the args' Rounded
        /// and RoundRadius. In DevExpress they shape, delay and close the hint.
        /// </summary>
        public bool Rounded { get; set; }
        public int AutoPopDelay { get; set; } = 5000;
        public int InitialDelay { get; set; } = 500;
        public DefaultBoolean CloseOnClick { get; set; }

        /// <summary>Text of the hint on show, null when none is shown.</summary>
        internal string HintText { get; private set; }

        public void ShowHint(ToolTipControllerShowEventArgs args, Control control)
        {
            HideHint();
            StringBuilder sb = new StringBuilder();
            if (args.SuperTip != null)
            {
                foreach (ToolTipItem item in args.SuperTip.Items)
                {
                    if (sb.Length > 0) sb.AppendLine();
                    // A separator item gives an empty line in this stub, where DevExpress draws a
                    // dividing rule.
                    if (!(item is ToolTipSeparatorItem)) sb.Append(item.Text);
                }
            }
            HintText = sb.ToString();
            hintControl = control;
            if (tip == null) tip = new ToolTip();
            tip.IsBalloon = args.ShowBeak;
            Point p;
            switch (args.ToolTipLocation)
            {
                case ToolTipLocation.BottomLeft: p = new Point(0, control.Height); break;
                case ToolTipLocation.RightTop: p = new Point(control.Width, 0); break;
                default: p = new Point(control.Width / 2, control.Height); break;
            }
            if (control.IsHandleCreated) tip.Show(HintText, control, p, AutoPopDelay);
        }

        public void HideHint()
        {
            if (tip != null && hintControl != null && hintControl.IsHandleCreated) tip.Hide(hintControl);
            hintControl = null;
            HintText = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip?.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Font, back colour and text layout of a control part; Changed tells the owner.</summary>
    public class AppearanceObject
    {
        private Font font;
        private Color backColor;
        private readonly Func<Font> defaultFont;
        internal event EventHandler Changed;

        internal AppearanceObject(Func<Font> defaultFont)
        {
            this.defaultFont = defaultFont;
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        public Font Font
        {
            get { return font ?? defaultFont?.Invoke() ?? Control.DefaultFont; }
            set { font = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        internal bool FontSet => font != null;

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>ContentAlignment for the text options (Default counts as Near/Top).</summary>
        internal ContentAlignment GetContentAlignment()
        {
            int col = TextOptions.HAlignment == HorzAlignment.Center ? 1 : TextOptions.HAlignment == HorzAlignment.Far ? 2 : 0;
            int row = TextOptions.VAlignment == VertAlignment.Center ? 1 : TextOptions.VAlignment == VertAlignment.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useBackColor;
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }
        public bool UseFont { get; set; }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; owner.OnChanged(); } }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment h;
        private VertAlignment v;
        private WordWrap wrap;
        internal TextOptions(AppearanceObject owner) { this.owner = owner; }
        public HorzAlignment HAlignment { get { return h; } set { h = value; owner.OnChanged(); } }
        public VertAlignment VAlignment { get { return v; } set { v = value; owner.OnChanged(); } }
        public WordWrap WordWrap { get { return wrap; } set { wrap = value; owner.OnChanged(); } }
    }
}

// Imported by the program, nothing in them is used.
namespace DevExpress.XtraBars.Docking { }
namespace DevExpress.XtraGrid { }
namespace DevExpress.XtraGrid.Columns { }
namespace DevExpress.XtraGrid.Views.Grid { }
namespace DevExpress.XtraGrid.Views.Layout { }
