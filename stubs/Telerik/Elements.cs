// Part of the Telerik UI for WinForms stand-in: the plain types the callers set or read.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>
    /// Only a component the designer can create: no theme is applied.
    /// </summary>
    public class TelerikMetroTheme : Component
    {
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds what the designer sets. ControlBounds does not move or resize the control.
    /// </summary>
    public class RootRadElement
    {
        public Rectangle ControlBounds { get; set; }
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public bool ApplyShapeToControl { get; set; }
    }

    public enum StripViewButtons
    {
        None,
        Scroll,
        ItemList,
        Auto
    }

    public class RadPageViewStripElement
    {
        public StripViewButtons StripButtons { get; set; }
        public bool ShowItemCloseButton { get; set; }
    }

    public class TableViewDefinition
    {
    }

    public enum GradientStyles
    {
        Solid,
        Linear,
        Radial
    }

    public enum RadMessageIcon
    {
        None,
        Info,
        Question,
        Exclamation,
        Error
    }

    /// <summary>
    /// A plain modal System.Windows.Forms message box; the theme name is ignored.
    /// </summary>
    public static class RadMessageBox
    {
        public static void SetThemeName(string themeName)
        {
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            MessageBoxIcon[] icons = { MessageBoxIcon.None, MessageBoxIcon.Information, MessageBoxIcon.Question, MessageBoxIcon.Warning, MessageBoxIcon.Error };
            return MessageBox.Show(text, caption, buttons, icons[(int)icon]);
        }
    }
}
