/*
 * Shows test records in a dark-styled grid, one row per CTest, below a zero-height placeholder row
 * that is always kept at index 0. Records come in through LoadTests (which queries by date and
 * comments, then calls SetTests), SetTests or AddTest, and every path ends in AddRow, which
 * formats the row and tags it with its CTest. Clicks on the load image or on the Delete, PDF or
 * CSV column read that tag, build a LoadTestEventArgs and raise LoadTest through OnLoadTest, which
 * also updates Form_Dashboard.dtStartTest. Sorting, painting and row-height logic all depend on
 * the placeholder staying first.
 */
using DataInterpreter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZeroFormatter;

namespace RenroZa
{
    public class UCTableTests : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel outerPanel;
        private CustomControls.CustomScrollbar customScrollbar2;
        private Panel innerPanel;
        private DataGridView dataGridView1;
        private ImageList imageList1;
        private DataGridViewImageColumn colLoad;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colCom;
        private DataGridViewTextBoxColumn colS;
        private DataGridViewTextBoxColumn colE;
        private DataGridViewTextBoxColumn colD;
        private DataGridViewButtonColumn Delete;
        private DataGridViewButtonColumn ExportPDF;
        private DataGridViewButtonColumn CSV;

        /// <summary>
        /// SetTests replaces this reference with the caller's list rather than a copy, so a later
        /// AddTest also appends to that caller's list.
        /// </summary>
        public List<CTest> tests = new List<CTest>();
        /// <summary>
        /// InitializeComponent must run first because it creates the controls. SetColumns and
        /// AddFirstRow then index into the columns and rows it built. The last line overrides the
        /// designer's AutoScroll = true on the inner panel.
        /// </summary>
        public UCTableTests()
        {
            InitializeComponent();
            Flicker();
            SetColumns();
            AddFirstRow();
            innerPanel.AutoScroll = false;
        }
        /// <summary>
        /// Sets fonts by column position (1 name, 2 comments, 3 start, 4 end, 5 duration), so it
        /// depends on the column order set in InitializeComponent. These fonts override the
        /// grid-wide 20.25-point default. Wrapping on column 2 lets the newline-separated comments
        /// from AddRow show on separate lines.
        /// </summary>
        private void SetColumns()
        {
            dataGridView1.Columns[1].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
            dataGridView1.Columns[2].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            dataGridView1.Columns[2].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.Columns[3].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            dataGridView1.Columns[4].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            dataGridView1.Columns[5].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
        }
        /// <summary>
        /// DoubleBuffered is a protected property of Control, so reflection with NonPublic is used
        /// to switch it on for both panels.
        /// </summary>
        private void Flicker()
        {
            typeof(Panel).InvokeMember("DoubleBuffered",
            System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
            null, innerPanel, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered",
            System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
            null, outerPanel, new object[] { true });
        }
        public void AdjustScroll()
        {
        }
        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
        }
        public void AddFirstRow()
        {
            // Six values fill columns 0 to 5. The button columns keep their defaults.
            dataGridView1.Rows.Add(null, "", "", "", "", "");
            // Row 0 is a zero-height placeholder that stays at index 0 after every Clear.
            // SortCompare keeps it first and CellPainting skips it by index, so real tests always
            // start at row 1.
            dataGridView1.Rows[0].Height = 0;
            // A 9x9 bitmap filled with the grid's own back colour, RGB(26, 36, 46), so the
            // placeholder's image cell has an image that matches the background. Clear disposes
            // it.
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(9, 9);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(b))
            {
                using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(26, 36, 46)))
                {
                    graphics.FillRectangle(brush, 0, 0, 9, 9);
                }
            }
            dataGridView1.Rows[0].Cells[0].Value = b;
        }
        /// <summary>
        /// Each comment is appended followed by a newline. Both timestamps are reshaped by fixed
        /// positions: "12345678901234" becomes "1234/56/78/90:12:34". A string shorter than 14
        /// characters makes Substring throw.
        /// </summary>
        public void AddRow(CTest s)
        {
            string sC="";
            s.TestComments.ForEach(x => sC+= (x + Environment.NewLine));
            dataGridView1.Rows.Add(Properties.Resources.refresh16, s.TestName, sC, s.DateTimeStart.Substring(0,4)+"/"+s.DateTimeStart.Substring(4, 2) + "/"+ s.DateTimeStart.Substring(6, 2) +"/"+s.DateTimeStart.Substring(8,2)+":"+s.DateTimeStart.Substring(10, 2) + ":" + s.DateTimeStart.Substring(12, 2), s.DatetimeEnd.Substring(0, 4) + "/" + s.DatetimeEnd.Substring(4, 2) + "/" + s.DatetimeEnd.Substring(6, 2) + "/" + s.DatetimeEnd.Substring(8, 2) + ":" + s.DatetimeEnd.Substring(10, 2) + ":" + s.DatetimeEnd.Substring(12, 2), s.Duration);
            // The CTest is stored both on the row and on its first cell. The click handler reads
            // it back from the cell.
            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Tag = s;
            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Tag = s;
            // Rows.Count includes the placeholder, which is counted at the full 40 pixels. For
            // example, 4 rows give 70 + 40 * 4 = 230, which is over 200, so the height becomes
            // 232. Below that threshold the height is left alone.
            if (dataGridView1.ColumnHeadersHeight + dataGridView1.RowTemplate.Height * dataGridView1.Rows.Count > 200)
            {
                dataGridView1.Height = dataGridView1.ColumnHeadersHeight + dataGridView1.RowTemplate.Height * dataGridView1.Rows.Count + 2;
            }
        }
        public void LoadTests(bool bDate, bool bComments, DateTime dtSelectedDateInit, DateTime dtSelectedDateEnd, string testComments)
        {
            // This local variable hides the field of the same name. The field is only assigned
            // inside SetTests.
            List<CTest> tests = ObjectSerialize.LoadTestsDetailsByDate(bDate, bComments, dtSelectedDateInit, dtSelectedDateEnd, testComments);
            SetTests(tests);
        }
        /// <summary>
        /// If AddRow throws partway through (for example on a short timestamp), the exception is
        /// swallowed. The grid then keeps the rows added before the failure, while the field holds
        /// the whole list.
        /// </summary>
        public void SetTests(List<CTest> l_tests)
        {
            Clear();
            try
            {
                tests = l_tests;
                
                foreach (var test in tests)
                    AddRow(test);
            }
            catch { }
        }
        /// <summary>
        /// Unlike SetTests, this appends without clearing. An exception from AddRow reaches the
        /// caller after the test has already been added to the list.
        /// </summary>
        public void AddTest(CTest t)
        {
            tests.Add(t);
            AddRow(t);
        }

        /// <summary>
        /// Rows.Clear also removes the placeholder. AddFirstRow recreates it even when clearing
        /// failed.
        /// </summary>
        public void Clear()
        {
            try
            {
                // The placeholder's own bitmap goes with it.
                (dataGridView1.Rows[0].Cells[0].Value as System.Drawing.Image)?.Dispose();
                dataGridView1.Rows.Clear();
            }
            catch { }
            AddFirstRow();
        }
        public delegate void LoadTestEventHandler(object sender, LoadTestEventArgs e);
        /// <summary>
        /// The control itself never loads, exports or reloads anything. It only raises this event
        /// with flags and a file path, and subscribers act on it.
        /// </summary>
        public event LoadTestEventHandler LoadTest;
        /// <summary>
        /// Dispatches by column: the image column loads SubPath\test.dat, 6 deletes, 7 requests a
        /// PDF export and 8 requests a CSV export. On the placeholder row the tag is null, so
        /// reading its fields throws. That exception, like any other here, is swallowed, including
        /// failures from Directory.Delete.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView parentGrid = (DataGridView)sender;
                if (parentGrid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                    if (e.RowIndex >= 0)
                    {
                        CTest t = (CTest)(parentGrid.Rows[e.RowIndex].Cells[0]).Tag;

                        LoadTestEventArgs ea = new LoadTestEventArgs();
                        ea.file = t.SubPath + "\\test.dat";
                        ea.StartTime = t.StartTime;
                        OnLoadTest(ea);
                    }

                if (e.ColumnIndex == 6)
                {
                    using (FormDelete dialog = new FormDelete())
                    {
                        // Only Cancel stops the delete. Any other dialog result goes on to remove
                        // the directory.
                        if (dialog.ShowDialog() == DialogResult.Cancel)
                            return;
                    }

                    CTest t = (CTest)(parentGrid.Rows[e.RowIndex].Cells[0]).Tag;
                    
                    // The folder comes from the first 8 characters of DateTimeStart plus the test
                    // name. For example, "12345678901234" and "T1" give
                    // StartupPath\Tests\12345678\T1, which is deleted with all its contents before
                    // bReload is raised.
                    string dir = Application.StartupPath+ "\\Tests\\" +t.DateTimeStart.Substring(0,8)+"\\"+ t.TestName;
                    Directory.Delete(dir, true);
                    LoadTestEventArgs ea = new LoadTestEventArgs();
                    ea.bReload = true;
                    ea.StartTime = t.StartTime;
                    OnLoadTest(ea);
                }

                // Builds the same folder path as the delete branch but only sets bExportPDF. The
                // CSV branch below differs only in setting bExportCSV.
                if (e.ColumnIndex == 7)
                {
                    CTest t = (CTest)(parentGrid.Rows[e.RowIndex].Cells[0]).Tag;
                    
                    string dir = Application.StartupPath + "\\Tests\\" + t.DateTimeStart.Substring(0,8) + "\\" + t.TestName;
                    LoadTestEventArgs ea = new LoadTestEventArgs();
                    ea.bExportPDF = true;
                    ea.file = dir + "\\test.dat";
                    ea.StartTime = t.StartTime;
                    OnLoadTest(ea);
                }
                if (e.ColumnIndex == 8)
                {
                    CTest t = (CTest)(parentGrid.Rows[e.RowIndex].Cells[0]).Tag;

                    string dir = Application.StartupPath + "\\Tests\\" + t.DateTimeStart.Substring(0,8) + "\\" + t.TestName;
                    LoadTestEventArgs ea = new LoadTestEventArgs();
                    ea.bExportCSV = true;
                    ea.file = dir + "\\test.dat";
                    ea.StartTime = t.StartTime;
                    OnLoadTest(ea);
                }

            }
            catch { }
        }
        protected virtual void OnLoadTest(LoadTestEventArgs e)
        {
            // A StartTime left at DateTime.MinValue keeps the previous dashboard value. Any other
            // value replaces it before subscribers run.
            Form_Dashboard.dtStartTest = (e.StartTime==DateTime.MinValue)? Form_Dashboard.dtStartTest : e.StartTime;
            LoadTest?.Invoke(this, e);
        }

        /// <summary>
        /// Swaps the load icon to its hover image, applying to any row including the placeholder.
        /// For the header, RowIndex is -1, so indexing throws and the exception is swallowed.
        /// </summary>
        private void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                    dataGridView1.Rows[e.RowIndex].Cells[0].Value = Properties.Resources.refresh16_2;
            }
            catch { }
        }

        /// <summary>
        /// Restores the normal load icon. The header case fails and is swallowed here too.
        /// </summary>
        private void dataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                    dataGridView1.Rows[e.RowIndex].Cells[0].Value = Properties.Resources.refresh16;
            }
            catch { }
        }

        private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            try
            {
                // A comparison that involves row 0 puts it first in either direction; the grid
                // turns SortResult round when it sorts descending.
                int first = dataGridView1.SortOrder == SortOrder.Descending ? 1 : -1;
                if (e.RowIndex1 == 0)
                {
                    e.SortResult = first;
                    e.Handled = true;
                }
                if (e.RowIndex2 == 0)
                {
                    // When sorting ascending, first is -1. Comparing row 5 with row 0 then gives
                    // 1, which keeps row 5 after the placeholder. Two placeholder indexes give 0.
                    // Pairs without row 0 are left unhandled, so the grid uses its own comparison.
                    e.SortResult = e.RowIndex1 == 0 ? 0 : -first;
                    e.Handled = true;
                }
            }
            catch (Exception x)
            {
                x.ToString();
            }
        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Skips the header (-1) and the placeholder (0), so those cells keep default painting.
            if (e.RowIndex < 1)
                return;

            if (e.ColumnIndex == 6)
            {
                // Paints the whole cell, including the button, first. The icon is then drawn over
                // it, and the default painting that would follow is suppressed.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                // Calculate size and location of the image
                int imageWidth = Properties.Resources.cross16.Width;
                int imageHeight = Properties.Resources.cross16.Height;
                // Centres the icon in the cell. For example, a 60-pixel-wide cell and a 16-pixel
                // icon put it 22 pixels from the left edge.
                int imageX = e.CellBounds.Left + (e.CellBounds.Width - imageWidth) / 2;
                int imageY = e.CellBounds.Top + (e.CellBounds.Height - imageHeight) / 2;

                // Draw the image
                e.Graphics.DrawImage(Properties.Resources.cross16, new System.Drawing.Rectangle(imageX, imageY, imageWidth, imageHeight));

                // Prevent default painting
                e.Handled = true;
            }

            // The PDF and CSV columns both draw the export16 icon. Only the delete column uses
            // cross16.
            if (e.ColumnIndex == 7)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                // Calculate size and location of the image
                int imageWidth = Properties.Resources.export16.Width;
                int imageHeight = Properties.Resources.export16.Height;
                int imageX = e.CellBounds.Left + (e.CellBounds.Width - imageWidth) / 2;
                int imageY = e.CellBounds.Top + (e.CellBounds.Height - imageHeight) / 2;

                // Draw the image
                e.Graphics.DrawImage(Properties.Resources.export16, new System.Drawing.Rectangle(imageX, imageY, imageWidth, imageHeight));

                // Prevent default painting
                e.Handled = true;
            }
            if (e.ColumnIndex == 8)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                // Calculate size and location of the image
                int imageWidth = Properties.Resources.export16.Width;
                int imageHeight = Properties.Resources.export16.Height;
                int imageX = e.CellBounds.Left + (e.CellBounds.Width - imageWidth) / 2;
                int imageY = e.CellBounds.Top + (e.CellBounds.Height - imageHeight) / 2;

                // Draw the image
                e.Graphics.DrawImage(Properties.Resources.export16, new System.Drawing.Rectangle(imageX, imageY, imageWidth, imageHeight));

                // Prevent default painting
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Calls to Clear after base disposal are made inside a try block.
            try
            {
                // Child controls are detached after base disposal has disposed them. Any
                // exception from this is ignored.
                this.Controls.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Nests the grid inside the inner panel, which has 20 pixels of left and bottom padding,
        /// inside a bordered outer panel. The custom scrollbar is docked right but hidden. The
        /// order of the nine columns here fixes the indexes 0 to 8 that SetColumns, the click
        /// handler and the paint handler use.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nameStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle commentStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle startStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle endStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle deleteStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle pdfStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle csvStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCTableTests));
            this.outerPanel = new Panel();
            this.innerPanel = new Panel();
            this.dataGridView1 = new DataGridView();
            this.colLoad = new DataGridViewImageColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colCom = new DataGridViewTextBoxColumn();
            this.colS = new DataGridViewTextBoxColumn();
            this.colE = new DataGridViewTextBoxColumn();
            this.colD = new DataGridViewTextBoxColumn();
            this.Delete = new DataGridViewButtonColumn();
            this.ExportPDF = new DataGridViewButtonColumn();
            this.CSV = new DataGridViewButtonColumn();
            this.imageList1 = new ImageList(this.components);
            this.customScrollbar2 = new CustomControls.CustomScrollbar();
            this.outerPanel.SuspendLayout();
            this.innerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // outerPanel
            // 
            this.outerPanel.BorderStyle = BorderStyle.FixedSingle;
            this.outerPanel.Controls.Add(this.innerPanel);
            this.outerPanel.Dock = DockStyle.Fill;
            this.outerPanel.Location = new System.Drawing.Point(0, 0);
            this.outerPanel.Name = "outerPanel";
            this.outerPanel.Size = new System.Drawing.Size(863, 448);
            this.outerPanel.TabIndex = 4;
            // 
            // innerPanel
            // 
            this.innerPanel.AutoScroll = true;
            this.innerPanel.Controls.Add(this.dataGridView1);
            this.innerPanel.Dock = DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(0, 0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Padding = new Padding(20, 0, 0, 20);
            this.innerPanel.Size = new System.Drawing.Size(861, 446);
            this.innerPanel.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            headerStyle.Font = new System.Drawing.Font("Arial", 12F);
            headerStyle.ForeColor = System.Drawing.Color.White;
            headerStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            headerStyle.SelectionForeColor = System.Drawing.Color.White;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeight = 70;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.colLoad,
            this.colName,
            this.colCom,
            this.colS,
            this.colE,
            this.colD,
            this.Delete,
            this.ExportPDF,
            this.CSV});
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            defaultStyle.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultStyle.ForeColor = System.Drawing.Color.White;
            defaultStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            defaultStyle.SelectionForeColor = System.Drawing.Color.White;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(20, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = System.Drawing.Color.White;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.Color.White;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dataGridView1.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridView1.RowTemplate.DividerHeight = 1;
            this.dataGridView1.RowTemplate.Height = 40;
            this.dataGridView1.ScrollBars = ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(841, 426);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellMouseEnter += new DataGridViewCellEventHandler(this.dataGridView1_CellMouseEnter);
            this.dataGridView1.CellMouseLeave += new DataGridViewCellEventHandler(this.dataGridView1_CellMouseLeave);
            this.dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridView1_SortCompare);
            // 
            // colLoad
            // 
            this.colLoad.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colLoad.FillWeight = 57.1066F;
            this.colLoad.HeaderText = "Load";
            this.colLoad.MinimumWidth = 50;
            this.colLoad.Name = "colLoad";
            this.colLoad.ReadOnly = true;
            this.colLoad.Resizable = DataGridViewTriState.False;
            this.colLoad.Width = 50;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            nameStyle.ForeColor = System.Drawing.Color.White;
            nameStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            nameStyle.SelectionForeColor = System.Drawing.Color.White;
            this.colName.DefaultCellStyle = nameStyle;
            this.colName.FillWeight = 15F;
            this.colName.HeaderText = "Test Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colCom
            // 
            this.colCom.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            commentStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            commentStyle.ForeColor = System.Drawing.Color.White;
            commentStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            commentStyle.SelectionForeColor = System.Drawing.Color.White;
            this.colCom.DefaultCellStyle = commentStyle;
            this.colCom.FillWeight = 15F;
            this.colCom.HeaderText = "Comments";
            this.colCom.Name = "colCom";
            this.colCom.ReadOnly = true;
            // 
            // colS
            // 
            this.colS.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            startStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            startStyle.ForeColor = System.Drawing.Color.FromArgb(45, 183, 82);
            startStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            startStyle.SelectionForeColor = System.Drawing.Color.FromArgb(45, 183, 82);
            this.colS.DefaultCellStyle = startStyle;
            this.colS.FillWeight = 15F;
            this.colS.HeaderText = "Start Time";
            this.colS.Name = "colS";
            this.colS.ReadOnly = true;
            // 
            // colE
            // 
            this.colE.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            endStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            endStyle.ForeColor = System.Drawing.Color.FromArgb(191, 50, 82);
            endStyle.SelectionBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            endStyle.SelectionForeColor = System.Drawing.Color.FromArgb(191, 50, 82);
            this.colE.DefaultCellStyle = endStyle;
            this.colE.FillWeight = 15F;
            this.colE.HeaderText = "End Time";
            this.colE.Name = "colE";
            this.colE.ReadOnly = true;
            // 
            // colD
            // 
            this.colD.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colD.FillWeight = 15F;
            this.colD.HeaderText = "Duration (secs)";
            this.colD.Name = "colD";
            this.colD.ReadOnly = true;
            // 
            // Delete
            // 
            this.Delete.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            deleteStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            deleteStyle.ForeColor = System.Drawing.Color.White;
            deleteStyle.Padding = new Padding(25, 2, 25, 2);
            deleteStyle.SelectionBackColor = System.Drawing.Color.White;
            deleteStyle.SelectionForeColor = System.Drawing.Color.White;
            this.Delete.DefaultCellStyle = deleteStyle;
            this.Delete.FillWeight = 6F;
            this.Delete.HeaderText = "Delete";
            this.Delete.MinimumWidth = 6;
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Text = "Delete";
            // 
            // ExportPDF
            // 
            this.ExportPDF.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            pdfStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            pdfStyle.ForeColor = System.Drawing.Color.White;
            pdfStyle.Padding = new Padding(25, 2, 25, 2);
            pdfStyle.SelectionBackColor = System.Drawing.Color.White;
            pdfStyle.SelectionForeColor = System.Drawing.Color.White;
            this.ExportPDF.DefaultCellStyle = pdfStyle;
            this.ExportPDF.FillWeight = 6F;
            this.ExportPDF.HeaderText = "PDF";
            this.ExportPDF.MinimumWidth = 6;
            this.ExportPDF.Name = "ExportPDF";
            this.ExportPDF.ReadOnly = true;
            this.ExportPDF.Text = "Export";
            // 
            // CSV
            // 
            this.CSV.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            csvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            csvStyle.ForeColor = System.Drawing.Color.White;
            csvStyle.Padding = new Padding(25, 2, 25, 2);
            csvStyle.SelectionBackColor = System.Drawing.Color.White;
            csvStyle.SelectionForeColor = System.Drawing.Color.White;
            this.CSV.DefaultCellStyle = csvStyle;
            this.CSV.FillWeight = 6F;
            this.CSV.HeaderText = "CSV";
            this.CSV.MinimumWidth = 6;
            this.CSV.Name = "CSV";
            this.CSV.ReadOnly = true;
            this.CSV.Resizable = DataGridViewTriState.True;
            this.CSV.Text = "Export";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "refresh16.png");
            this.imageList1.Images.SetKeyName(1, "refresh16_2.png");
            // 
            // customScrollbar2
            // 
            this.customScrollbar2.ChannelColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.customScrollbar2.Dock = DockStyle.Right;
            this.customScrollbar2.DownArrowImage = Properties.Resources.arrow_down;
            this.customScrollbar2.LargeChange = 10;
            this.customScrollbar2.Location = new System.Drawing.Point(845, 0);
            this.customScrollbar2.Maximum = 100;
            this.customScrollbar2.Minimum = 0;
            this.customScrollbar2.MinimumSize = new System.Drawing.Size(15, 92);
            this.customScrollbar2.Name = "customScrollbar2";
            this.customScrollbar2.Size = new System.Drawing.Size(18, 448);
            this.customScrollbar2.SmallChange = 1;
            this.customScrollbar2.TabIndex = 5;
            this.customScrollbar2.ThumbBottomImage = Properties.Resources.ThumbBottom;
            this.customScrollbar2.ThumbBottomSpanImage = Properties.Resources.ThumbSpanBottom;
            this.customScrollbar2.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar2.ThumbMiddleImage")));
            this.customScrollbar2.ThumbTopImage = Properties.Resources.ThumbTop;
            this.customScrollbar2.ThumbTopSpanImage = Properties.Resources.ThumbSpanTop;
            this.customScrollbar2.UpArrowImage = Properties.Resources.arrow_up;
            this.customScrollbar2.Value = 0;
            this.customScrollbar2.Visible = false;
            this.customScrollbar2.Scroll += new EventHandler(this.customScrollbar1_Scroll);
            // 
            // UCTableTests
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(44, 60, 77);
            this.Controls.Add(this.customScrollbar2);
            this.Controls.Add(this.outerPanel);
            this.Name = "UCTableTests";
            this.Size = new System.Drawing.Size(863, 448);
            this.outerPanel.ResumeLayout(false);
            this.innerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
