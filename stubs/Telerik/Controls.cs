// Part of the Telerik UI for WinForms stand-in: the controls, each a System.Windows.Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public class RadForm : Form, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A tab strip; each RadPageViewPage is one tab.
    /// </summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private readonly RadPageViewStripElement strip = new RadPageViewStripElement();

        public event EventHandler SelectedPageChanged;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();

        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; }
        }

        public RadPageViewStripElement GetChildAt(int index)
        {
            return strip;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadPageViewPage : TabPage
    {
        public RadPageViewPage()
        {
            BackColor = SystemColors.ControlLightLight;
        }

        public SizeF ItemSize { get; set; }
    }

    /// <summary>
    /// Sizes itself to its text.
    /// </summary>
    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            AutoSize = true;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// An editable drop-down: text can be typed or picked from the list.
    /// </summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();

        /// <summary>
        /// Text that is no item clears the selection, so that picking an item shows it again.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (FindStringExact(value) < 0)
                {
                    SelectedIndex = -1;
                }
                base.Text = value;
            }
        }

        /// <summary>
        /// Without a ValueMember no item has a value, so setting one selects nothing (Mono's
        /// ComboBox would throw instead).
        /// </summary>
        public new object SelectedValue
        {
            get { return base.SelectedValue; }
            set
            {
                if (!string.IsNullOrEmpty(ValueMember))
                {
                    base.SelectedValue = value;
                }
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// Raises Click before it toggles, so a Click handler reads the state as it was.
    /// </summary>
    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox()
        {
            AutoCheck = false;
        }

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Checked = !Checked;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A radio button drawn on a CheckBox, so that plain RadioButtons beside it stay apart.
    /// The RadRadioButtons of one parent form a group. Click is raised before it is checked.
    /// </summary>
    public class RadRadioButton : CheckBox, ISupportInitialize
    {
        public RadRadioButton()
        {
            AutoCheck = false;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set { Checked = value == ToggleState.On; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Checked = true;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    if (c != this && c is RadRadioButton)
                    {
                        ((RadRadioButton)c).Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            ControlPaint.DrawRadioButton(e.Graphics, 0, (Height - 13) / 2, 13, 13, Checked ? ButtonState.Checked : ButtonState.Normal);
            Rectangle r = new Rectangle(17, 0, Width - 17, Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter);
            if (Focused)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, r);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
