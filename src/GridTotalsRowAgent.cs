/*
 * Adds a one-row totals grid that sits inside the bound grid's own area, just below the data rows.
 * Activation builds the totals grid, shrinks the bound grid by one row height to make room, and
 * assigns the bound grid to every registered calculation before the first totals are computed.
 * Handlers on both grids keep the totals row in step: they copy column widths, column moves and
 * horizontal scroll position, resize on layout, and recompute a column's total whenever one of its
 * cells is saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

//Syncfusion References
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Styles;
using Syncfusion.Data;

using Sage.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Provides totals row support for a Grid control.
	/// </summary>
	[Category("Grid")]
	[Description("Adds a totals/summary row at the bottom of the grid.")]
	public class GridTotalsRowAgent : GridAgentBase
	{
		/// <summary>
		/// Styles for the totals cells, keyed by column mapping name. Filled once when the totals
		/// grid is created and read for each cell as it is drawn.
		/// </summary>
		Dictionary<string, GridStyleInfo> _TotalsCellInfo = new Dictionary<string, GridStyleInfo>();
		/// <summary>
		/// Calculations keyed by column name. They must be added before activation, because
		/// GridReference is handed to them only when the totals grid is created.
		/// </summary>
		Dictionary<string, GridCalculationBase> _TotalsInfo = new Dictionary<string, GridCalculationBase>();
		GridControl totalsGrid;

		/// <summary>
        /// Gets the dictionary of column names and ICalculation objects for support for totals for this grid.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, GridCalculationBase> ColumnWiseTotalsInfo
		{
			get { return this._TotalsInfo; }
		}

		/// <summary>
		/// Resizes the totals row.
		/// </summary>
		public void ResizeTotalsRow()
		{
			this.GridReference.ResetGridBounds();
			// Starts from the reset bounds and takes one row height off. For example, a height of
			// 300 with a row height of 20 gives 280, so repeated layout passes do not keep
			// shrinking the grid.
			this.GridReference.GridBounds = new Rectangle(this.GridReference.GridBounds.X, this.GridReference.GridBounds.Y, this.GridReference.GridBounds.Width, this.GridReference.GridBounds.Height - this.GridReference.DefaultRowHeight);
			// The totals grid starts at the height of the reduced grid bounds, in the row freed.
			this.totalsGrid.Location = new Point(0, this.GridReference.GridBounds.Height);
			this.totalsGrid.Size = new Size(this.GridReference.ClientSize.Width, this.GridReference.DefaultRowHeight);
		}

		/// <summary>
		/// Recalculates the totals of the totals row.
		/// </summary>
		public void CalculateTotals()
		{
			int colIndex = 0;
			foreach (GridBoundColumn evalCol in this.GridReference.Binder.InternalColumns)
			{
				// The index is looked up again on every pass because moving columns changes where
				// a mapping name sits.
				colIndex = GridUtility.GetColumnIndex(this.GridReference, evalCol.MappingName);
				CalculateTotal(colIndex);
				// Copies the format and value type from the first data row so totals display like
				// the data. This relies on the row-count check made at creation.
				this.totalsGrid[1, colIndex].Format = this.GridReference.Model[1, colIndex].Format;
				this.totalsGrid[1, colIndex].CellValueType = this.GridReference.Model[1, colIndex].CellValueType;
			}
		}

		private void CalculateTotal(int colIndex)
		{
			string colName = GridUtility.GetColumnName(this.GridReference, colIndex);
			// Columns with no calculation, or a null one, are left as they are.
			if (this._TotalsInfo.ContainsKey(colName))
			{
				GridCalculationBase calculation = this._TotalsInfo[colName];
				if (calculation != null)
				{
					// The column index is set just before each call, so one calculation can follow
					// a column after it has been moved.
					calculation.GridColumnIndex = colIndex;

					this.totalsGrid[1, colIndex].CellValue = calculation.Calculate();
				}
			}
		}

		/// <summary>
		/// Provides low level logic making inheritors agents. Called when the agent should get activated. 
		/// </summary>
		protected override void OnActivate()
		{
			CreateTotalsGrid();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only an activated agent has a totals grid to detach and dispose.
				if (this.totalsGrid != null)
				{
					UnRegisterGridEvents();
					GridReference.Controls.Remove(this.totalsGrid);
					this.totalsGrid.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void CreateTotalsGrid()
		{
			// Creation is skipped if the totals grid already exists or if the bound grid has no
			// rows. Without rows, row 1 of the main grid could not be read for formats.
			if (this.totalsGrid != null || this.GridReference.Model.RowCount <= 0)
				return;

			this.totalsGrid = new GridControl();
			this.totalsGrid.ColCount = GridReference.Model.ColCount;
			this.totalsGrid.RowCount = 1;
			// Row 0 is the column header. Hiding it leaves only the totals row visible.
			this.totalsGrid.Rows.Hidden[0] = true;
			this.totalsGrid.VScrollBehavior = GridScrollbarMode.Disabled;
			this.totalsGrid.HScrollBehavior = GridScrollbarMode.Disabled;
			// Disabled and out of the tab order, so the totals row cannot take focus or be edited.
			this.totalsGrid.Enabled = false;
			this.totalsGrid.TabStop = false;
			this.totalsGrid.BackColor = Color.WhiteSmoke;
			this.totalsGrid.DefaultRowHeight = this.GridReference.DefaultRowHeight;
			this.totalsGrid.TableStyle = this.GridReference.Model.TableStyle;
			RegisterGridEvents();

			GridReference.Controls.Add(this.totalsGrid);
			ResizeTotalsRow();

			this.totalsGrid.Properties.RowHeaders = this.GridReference.Properties.RowHeaders;

			int colIndex = 0;
			GridStyleInfo _cellInfo;
			foreach (GridBoundColumn _col in this.GridReference.Binder.InternalColumns)
			{
				colIndex = GridUtility.GetColumnIndex(this.GridReference, _col.MappingName);
				// The mapping name stored in Description is the key that
				// totalsGrid_PrepareViewStyleInfo uses to find this cell's style.
				this.totalsGrid[1, colIndex].Description = _col.MappingName;
				// Cloning the column's style store means the bold and right-aligned changes do not
				// touch the main grid. ResetCellValue stops any copied value from showing through.
				// A duplicate mapping name makes Add throw.
				_cellInfo = new GridStyleInfo(_col.StyleInfo.Store.Clone() as GridStyleInfoStore);
				_cellInfo.Font.Bold = true;
				_cellInfo.TextAlign = GridTextAlign.Right;
				_cellInfo.ResetCellValue();
				this._TotalsCellInfo.Add(_col.MappingName, _cellInfo);
			}

			foreach (GridCalculationBase _calc in _TotalsInfo.Values)
			{
				_calc.GridReference = this.GridReference;
			}
			
			CalculateTotals();
			
			RefreshGrid();
		}

		#region Grid/Binder Events

		private void RegisterGridEvents()
		{
            this.totalsGrid.Model.QueryColWidth += new GridRowColSizeEventHandler(totalsGrid_Model_QueryColWidth);
            this.totalsGrid.PrepareViewStyleInfo += new GridPrepareViewStyleInfoEventHandler(totalsGrid_PrepareViewStyleInfo);
            this.GridReference.Model.SaveCellInfo += new GridSaveCellInfoEventHandler(GridReference_SaveCellInfo);
            this.GridReference.Model.ColWidthsChanged += new GridRowColSizeChangedEventHandler(GridReference_ColWidthsChanged);
            this.GridReference.Layout += new LayoutEventHandler(GridReference_Layout);
            this.GridReference.LeftColChanged += new GridRowColIndexChangedEventHandler(GridReference_LeftColChanged);
            this.GridReference.Model.ColsMoved += new GridRangeMovedEventHandler(GridReference_ColsMoved);
		}
		private void UnRegisterGridEvents()
		{
            // New delegates still remove the handlers, because delegate equality compares target
            // and method.
            this.totalsGrid.Model.QueryColWidth -= new GridRowColSizeEventHandler(totalsGrid_Model_QueryColWidth);
            this.totalsGrid.PrepareViewStyleInfo -= new GridPrepareViewStyleInfoEventHandler(totalsGrid_PrepareViewStyleInfo);
            this.GridReference.Model.SaveCellInfo -= new GridSaveCellInfoEventHandler(GridReference_SaveCellInfo);
            this.GridReference.Model.ColWidthsChanged -= new GridRowColSizeChangedEventHandler(GridReference_ColWidthsChanged);
            this.GridReference.Layout -= new LayoutEventHandler(GridReference_Layout);
            this.GridReference.LeftColChanged -= new GridRowColIndexChangedEventHandler(GridReference_LeftColChanged);
            this.GridReference.Model.ColsMoved -= new GridRangeMovedEventHandler(GridReference_ColsMoved);
		}

	    void totalsGrid_PrepareViewStyleInfo(object sender, GridPrepareViewStyleInfoEventArgs e)
	    {
            if (e.ColIndex > 0 && e.RowIndex > 0)
            {
                GridStyleInfo _cellInfo = this._TotalsCellInfo[e.Style.Description];
                // Data cells take the stored column style, with orange borders above and below.
                e.Style.ModifyStyle(_cellInfo, StyleModifyType.Override);
                e.Style.Borders.Top = new GridBorder(GridBorderStyle.Solid, Color.Orange, GridBorderWeight.ExtraThick);
                e.Style.Borders.Bottom = new GridBorder(GridBorderStyle.Solid, Color.Orange, GridBorderWeight.Thick);
                e.Style.TextAlign = GridTextAlign.Right; 
                return;
            }
            // The row header cell gets blank text and the interior of the main grid's first row
            // header, so the two match.
            if ((e.ColIndex == 0) && (e.RowIndex > 0))
            {
                e.Style.Text = " ";
                e.Style.Interior = this.GridReference.Model[1, 0].Interior;
            }

	    }
	    private void totalsGrid_Model_QueryColWidth(object sender, GridRowColSizeEventArgs e)
	    {
            e.Size = GridReference.Model.ColWidths[e.Index];
            // Setting Handled makes the totals grid use the bound grid's width for each column,
            // which keeps the columns aligned.
            e.Handled = true;
	    }
	    private void GridReference_ColsMoved(object sender, GridRangeMovedEventArgs e)
	    {
            this.totalsGrid.Cols.MoveRange(e.From, e.Count, e.Target);
	    }
	    private void GridReference_LeftColChanged(object sender, GridRowColIndexChangedEventArgs e)
	    {
            this.totalsGrid.LeftColIndex = this.GridReference.LeftColIndex;
	    }
	    private void GridReference_Layout(object sender, LayoutEventArgs e)
	    {
            this.ResizeTotalsRow();
	    }
	    private void GridReference_ColWidthsChanged(object sender, GridRowColSizeChangedEventArgs e)
	    {
		    this.totalsGrid.Refresh();
	    }
	    private void GridReference_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
	    {
		    // Only data cells trigger a recalculation. Header row and header column saves are
		    // ignored.
		    if ((e.ColIndex > 0) && (e.RowIndex > 0)) 
            {
                this.CalculateTotal(e.ColIndex);
            }
	    }
		#endregion
    }
}
