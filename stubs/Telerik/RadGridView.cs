// Part of the Telerik UI for WinForms stand-in: RadGridView on a DataGridView.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Builds the grid on DataGridView. RadGridView wraps its own columns and rows in the template
    /// and row collection, asks RowFormatting for each row's fill before painting, and passes row
    /// validation on to its own events.
    /// </summary>
    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);
    public delegate void RowValidatingEventHandler(object sender, RowValidatingEventArgs e);
    public delegate void RowValidatedEventHandler(object sender, RowValidatedEventArgs e);

    /// <summary>
    /// Holds only Cancel and no row, unlike Telerik's arguments, which name the row being
    /// validated.
    /// </summary>
    public class RowValidatingEventArgs : CancelEventArgs
    {
    }

    public class RowValidatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// What a RowFormatting handler reads and sets for the row being drawn.
    /// </summary>
    public class GridRowElement
    {
        public DataGridViewRow RowInfo { get; set; }
        public bool DrawFill { get; set; }
        /// <summary>
        /// The grid never reads this: a fill is always drawn solid in BackColor, whatever style is
        /// set.
        /// </summary>
        public GradientStyles GradientStyle { get; set; }
        public Color BackColor { get; set; }
    }

    public class RowFormattingEventArgs : EventArgs
    {
        public GridRowElement RowElement { get; set; }
    }

    public class GridViewTemplate : ISupportInitialize
    {
        private readonly DataGridView grid;

        public GridViewTemplate(DataGridView grid)
        {
            this.grid = grid;
        }

        public DataGridViewColumnCollection Columns
        {
            get { return grid.Columns; }
        }

        public bool AllowAddNewRow
        {
            get { return grid.AllowUserToAddRows; }
            set { grid.AllowUserToAddRows = value; }
        }

        public bool AllowColumnReorder
        {
            get { return grid.AllowUserToOrderColumns; }
            set { grid.AllowUserToOrderColumns = value; }
        }

        /// <summary>
        /// Only stored; it does not change how the grid lays out rows.
        /// </summary>
        public TableViewDefinition ViewDefinition { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class GridViewRowCollection
    {
        private readonly DataGridViewRowCollection rows;

        public GridViewRowCollection(DataGridViewRowCollection rows)
        {
            this.rows = rows;
        }

        public DataGridViewRow this[int index]
        {
            get { return rows[index]; }
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public void Clear()
        {
            rows.Clear();
        }

        public DataGridViewRow AddNew()
        {
            return rows[rows.Add()];
        }
    }

    /// <summary>
    /// Draws and toggles the check itself, so any TrueValue/FalseValue (here 1 and 0) is stored
    /// at once, without an edit step.
    /// </summary>
    public class GridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
        private bool IsTicked(object value)
        {
            return value != null && (value.Equals(TrueValue) || value.Equals(true));
        }

        private void Toggle()
        {
            if (!ReadOnly)
            {
                Value = IsTicked(Value) ? (FalseValue ?? false) : (TrueValue ?? true);
            }
        }

        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            Toggle();
        }

        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            if (e.KeyCode == Keys.Space)
            {
                Toggle();
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            Rectangle box = new Rectangle(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(graphics, box, IsTicked(value) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }

    public class GridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public GridViewCheckBoxColumn()
        {
            CellTemplate = new GridViewCheckBoxCell();
        }

        public string FieldName { get; set; }

        public bool AllowResize
        {
            get { return Resizable != DataGridViewTriState.False; }
            set { Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        /// <summary>
        /// With int, a ticked cell holds 1 and an unticked one 0.
        /// </summary>
        public Type DataType
        {
            get { return ValueType; }
            set
            {
                ValueType = value;
                if (value == typeof(int))
                {
                    TrueValue = 1;
                    FalseValue = 0;
                }
            }
        }
    }

    /// <summary>
    /// A button in each row.
    /// </summary>
    public class GridViewCommandColumn : DataGridViewButtonColumn
    {
        public string FieldName { get; set; }

        public bool AllowResize
        {
            get { return Resizable != DataGridViewTriState.False; }
            set { Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        public bool UseDefaultText
        {
            get { return UseColumnTextForButtonValue; }
            set { UseColumnTextForButtonValue = value; }
        }
    }

    public class GridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        public string FieldName { get; set; }

        public bool AllowResize
        {
            get { return Resizable != DataGridViewTriState.False; }
            set { Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        public bool IsVisible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        public ContentAlignment TextAlignment
        {
            get { return (ContentAlignment)DefaultCellStyle.Alignment; }
            set { DefaultCellStyle.Alignment = (DataGridViewContentAlignment)value; }
        }
    }

    /// <summary>
    /// MasterTemplate.Columns is the grid's own column list, and Rows[i] a DataGridViewRow.
    /// </summary>
    public class RadGridView : DataGridView
    {
        private Color rowFill = Color.Empty;

        public RadGridView()
        {
            MasterTemplate = new GridViewTemplate(this);
            Rows = new GridViewRowCollection(base.Rows);
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 18;
        }

        public event RowFormattingEventHandler RowFormatting;
        public new event RowValidatingEventHandler RowValidating;
        public new event RowValidatedEventHandler RowValidated;

        public GridViewTemplate MasterTemplate { get; }
        public new GridViewRowCollection Rows { get; }
        /// <summary>
        /// ThemeName, ShowGroupPanel and ShowNoDataText are only stored: no theme, group panel or
        /// no-data text is ever shown, unlike in Telerik.
        /// </summary>
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public bool ShowGroupPanel { get; set; }
        public bool ShowNoDataText { get; set; }

        /// <summary>
        /// RowFormatting is asked once for each row drawn; its fill then paints that row's cells.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            rowFill = Color.Empty;
            if (RowFormatting != null && e.RowIndex >= 0 && e.RowIndex < base.Rows.Count)
            {
                GridRowElement row = new GridRowElement { RowInfo = base.Rows[e.RowIndex] };
                RowFormatting(this, new RowFormattingEventArgs { RowElement = row });
                if (row.DrawFill)
                {
                    rowFill = row.BackColor;
                }
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !rowFill.IsEmpty)
            {
                e.CellStyle.BackColor = rowFill;
            }
            base.OnCellPainting(e);
        }

        /// <summary>
        /// A tick box never enters edit mode: its cell already holds the value, which leaving
        /// the cell would otherwise overwrite with the stale edit.
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = Columns[e.ColumnIndex] is GridViewCheckBoxColumn;
            base.OnCellBeginEdit(e);
        }

        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            base.OnRowValidating(e);
            RowValidatingEventArgs args = new RowValidatingEventArgs();
            RowValidating?.Invoke(this, args);
            e.Cancel |= args.Cancel;
        }

        protected override void OnRowValidated(DataGridViewCellEventArgs e)
        {
            base.OnRowValidated(e);
            RowValidated?.Invoke(this, new RowValidatedEventArgs());
        }
    }
}
