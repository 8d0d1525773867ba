// Stand-in for DevExpress.XtraBars and .Alerter: BarManager turns its bars into a MenuStrip and a
// StatusStrip on its form; AlertControl shows a small borderless notice window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Internal;

namespace DevExpress.XtraBars
{
    public enum BarCanDockStyle { All, Top, Bottom }
    public enum BarDockStyle { None, Top, Bottom }
    public enum BarItemVisibility { Always, Never }
    public enum BarStaticItemSize { None, Content, Spring }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Empty in this stub, whereas DevExpress's ItemClickEventArgs gives the clicked item and link.
    /// </summary>
    public class ItemClickEventArgs : EventArgs { }

    /// <summary>A link of an item in a bar or sub-menu; beginGroup puts a separator before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    /// <summary>Holds the menu strip (top) or status strip (bottom) once the manager is initialised.</summary>
    public class BarDockControl : Control { }

    public class Bar
    {
        public Bar()
        {
            LinksPersistInfo = new LinkCollection(null);
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        /// <summary>
        /// DockCol and DockRow are only stored here, while DevExpress uses them to place and order
        /// docked bars.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public LinkCollection LinksPersistInfo { get; }
        /// <summary>
        /// These options change nothing in this stub. In DevExpress they control customisation, the
        /// drag border and the bar's row layout.
        /// </summary>
        public BarOptions OptionsBar { get; } = new BarOptions();

        public class BarOptions
        {
            public bool AllowQuickCustomization { get; set; } = true;
            public bool DisableCustomization { get; set; }
            public bool DrawDragBorder { get; set; } = true;
            public bool MultiLine { get; set; }
            public bool UseWholeRow { get; set; }
        }
    }

    /// <summary>Base of the bar items; each shown link of the item is a ToolStripItem kept in step with it.</summary>
    public class BarItem
    {
        private string caption;
        private bool enabled = true;
        private BarItemVisibility visibility;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return caption; }
            set { caption = value; UpdateViews(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateViews(); }
        }

        /// <summary>A user's click on the item (its menu entries end here).</summary>
        internal void PerformClick()
        {
            if (enabled) ItemClick?.Invoke(this, new ItemClickEventArgs());
        }

        internal virtual ToolStripItem CreateView(bool inStatusBar)
        {
            ToolStripMenuItem v = new ToolStripMenuItem();
            v.Click += (s, e) => PerformClick();
            return v;
        }

        internal ToolStripItem AddView(bool inStatusBar)
        {
            ToolStripItem v = CreateView(inStatusBar);
            views.Add(v);
            v.Disposed += (s, e) => views.Remove(v);
            UpdateView(v);
            return v;
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem v in views) UpdateView(v);
        }

        internal virtual void UpdateView(ToolStripItem v)
        {
            v.Text = caption;
            v.Enabled = enabled;
            v.Visible = visibility != BarItemVisibility.Never;
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarStaticItem : BarItem
    {
        private BarStaticItemSize autoSize = BarStaticItemSize.Content;
        private StringAlignment textAlignment = StringAlignment.Center;

        public BarStaticItemSize AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; UpdateViews(); }
        }

        public StringAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; UpdateViews(); }
        }

        internal override ToolStripItem CreateView(bool inStatusBar)
        {
            return inStatusBar ? new ToolStripStatusLabel() : new ToolStripLabel();
        }

        internal override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            v.TextAlign = textAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
                : textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            if (v is ToolStripStatusLabel s) s.Spring = autoSize == BarStaticItemSize.Spring;
        }
    }

    /// <summary>A sub-menu; its links may change at run time and show in the menu at once.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinkCollection(this);
        }

        public LinkCollection LinksPersistInfo { get; }
        public LinkCollection ItemLinks => LinksPersistInfo;

        public void AddItem(BarItem item)
        {
            LinksPersistInfo.Add(new LinkPersistInfo(item));
        }

        internal override ToolStripItem CreateView(bool inStatusBar)
        {
            ToolStripMenuItem v = new ToolStripMenuItem();
            FillDropDown(v);
            return v;
        }

        internal void RebuildViews()
        {
            foreach (ToolStripItem v in views.ToArray()) FillDropDown((ToolStripMenuItem)v);
        }

        private void FillDropDown(ToolStripMenuItem v)
        {
            foreach (ToolStripItem old in v.DropDownItems.Cast<ToolStripItem>().ToArray()) old.Dispose();
            v.DropDownItems.Clear();
            BarManager.AddLinks(v.DropDownItems, LinksPersistInfo, false);
        }
    }

    /// <summary>
    /// Holds the bars and items of a form. At EndInit it builds a MenuStrip from MainMenu into the
    /// first dock control and a StatusStrip from StatusBar into the second.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private MenuStrip menuStrip;
        private StatusStrip statusStrip;

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }

        /// <summary>
        /// The strips are built once, in EndInit. Links added to a Bar afterwards never appear,
        /// because a Bar's collection has no owner to rebuild it. Only sub-menu links update at run
        /// time, unlike DevExpress bars, whose links may change at run time.
        /// </summary>
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (Form == null || menuStrip != null) return;
            if (MainMenu != null)
            {
                menuStrip = new MenuStrip { Font = Form.Font };
                AddLinks(menuStrip.Items, MainMenu.LinksPersistInfo, false);
                Place(menuStrip, DockControls[0]);
                if (Form is Form f) f.MainMenuStrip = menuStrip;
            }
            if (StatusBar != null)
            {
                statusStrip = new StatusStrip { SizingGrip = false, Font = Form.Font };
                AddLinks(statusStrip.Items, StatusBar.LinksPersistInfo, true);
                Place(statusStrip, DockControls[1]);
            }
        }

        /// <summary>Puts the strip into a dock control (the form's resources dock it) and sizes it to the strip.</summary>
        private static void Place(ToolStrip strip, BarDockControl host)
        {
            strip.Dock = DockStyle.Fill;
            host.Controls.Add(strip);
            host.Height = Math.Max(strip.GetPreferredSize(Size.Empty).Height, strip.Font.Height + 9);
        }

        internal static void AddLinks(ToolStripItemCollection target, IEnumerable<LinkPersistInfo> links, bool inStatusBar)
        {
            foreach (LinkPersistInfo l in links)
            {
                if (l.Item == null) continue;
                if (l.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(l.Item.AddView(inStatusBar));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                menuStrip?.Dispose();
                statusStrip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Internal
{
    /// <summary>Links of a bar or sub-menu; a sub-menu shows every change at once.</summary>
    public class LinkCollection : Collection<LinkPersistInfo>
    {
        private readonly BarSubItem owner;
        internal LinkCollection(BarSubItem owner) { this.owner = owner; }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo l in links) Items.Add(l);
            owner?.RebuildViews();
        }

        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); owner?.RebuildViews(); }
        protected override void ClearItems() { base.ClearItems(); owner?.RebuildViews(); }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    /// <summary>
    /// Empty in this stub, whereas DevExpress's AlertClickEventArgs carries the clicked alert's
    /// Info.
    /// </summary>
    public class AlertClickEventArgs : EventArgs { }

    /// <summary>What an alert shows; the window has no hot-tracked text.</summary>
    public class AlertInfo
    {
        public AlertInfo(string caption, string text, Image image)
        {
            Caption = caption;
            Text = text;
            Image = image;
        }

        /// <summary>
        /// The hot-tracked text is dropped here, while DevExpress keeps it as the alert's
        /// HotTrackedText.
        /// </summary>
        public AlertInfo(string caption, string text, string hotTrackedText, Image image) : this(caption, text, image) { }

        public string Caption { get; }
        public string Text { get; }
        public Image Image { get; }
    }

    /// <summary>
    /// Shows each AlertInfo in a small borderless window at the bottom right of the screen for
    /// AutoFormDelay milliseconds; a click on it raises AlertClick and closes it. Show may be
    /// called from any thread: it passes the work to the thread that created the control.
    /// </summary>
    public class AlertControl : Component
    {
        private readonly Control marshal;
        private readonly List<AlertWindow> windows = new List<AlertWindow>();

        public AlertControl(IContainer container)
        {
            container?.Add(this);
            marshal = new Control();
            _ = marshal.Handle;     // created now, on the creating thread
        }

        public int AutoFormDelay { get; set; } = 7000;
        /// <summary>
        /// Images and ShowToolTips are only stored and change nothing in this stub.
        /// </summary>
        public ImageList Images { get; set; }
        public bool ShowToolTips { get; set; } = true;

        public event AlertClickEventHandler AlertClick;

        /// <summary>The alerts now on screen.</summary>
        internal List<AlertInfo> OpenAlerts
        {
            get { return windows.ConvertAll(w => w.Info); }
        }

        /// <summary>
        /// The owner argument is ignored. Windows are always stacked on the primary screen's
        /// working area.
        /// </summary>
        public void Show(Form owner, AlertInfo info)
        {
            if (marshal.InvokeRequired)
                marshal.BeginInvoke(new Action(() => ShowWindow(info)));
            else
                ShowWindow(info);
        }

        /// <summary>A user's click on the alert that shows info.</summary>
        internal void ClickAlert(AlertInfo info)
        {
            AlertClick?.Invoke(this, new AlertClickEventArgs());
            AlertWindow w = windows.Find(x => x.Info == info);
            w?.Close();
        }

        private void ShowWindow(AlertInfo info)
        {
            AlertWindow w = new AlertWindow(this, info);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            w.Location = new Point(area.Right - w.Width - 8, area.Bottom - (w.Height + 8) * (windows.Count + 1));
            windows.Add(w);
            w.FormClosed += (s, e) => windows.Remove(w);
            w.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AlertWindow w in windows.ToArray()) w.Close();
                marshal.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unlike a DevExpress alert window, this one has no close or pin button. It closes only on
        /// a click or when its timer fires.
        /// </summary>
        private class AlertWindow : Form
        {
            internal readonly AlertInfo Info;
            private readonly Timer timer;

            internal AlertWindow(AlertControl owner, AlertInfo info)
            {
                Info = info;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Size = new Size(320, 90);
                BackColor = SystemColors.Info;
                Cursor = Cursors.Hand;

                int textLeft = 8;
                if (info.Image != null)
                {
                    PictureBox pic = new PictureBox { Image = info.Image, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(8, 8, 32, 32) };
                    Controls.Add(pic);
                    textLeft = 48;
                }
                int textWidth = Width - textLeft - 8;
                Label caption = new Label { Text = info.Caption, Font = new Font(Font, FontStyle.Bold), AutoSize = false };
                caption.Bounds = new Rectangle(textLeft, 8, textWidth, caption.Font.Height + 4);
                Label text = new Label { Text = info.Text, AutoSize = false };
                int textHeight = TextRenderer.MeasureText(info.Text ?? "", Font, new Size(textWidth, 0), TextFormatFlags.WordBreak).Height + 6;
                text.Bounds = new Rectangle(textLeft, caption.Bottom + 4, textWidth, textHeight);
                Height = Math.Max(90, text.Bottom + 8);
                Controls.Add(caption);
                Controls.Add(text);
                foreach (Control c in Controls) c.Click += (s, e) => owner.ClickAlert(Info);
                Click += (s, e) => owner.ClickAlert(Info);

                timer = new Timer { Interval = Math.Max(1, owner.AutoFormDelay) };
                timer.Tick += (s, e) => Close();
                timer.Start();
            }

            protected override bool ShowWithoutActivation => true;

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing) timer.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
