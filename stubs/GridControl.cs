// Stand-in for Syncfusion's Windows Forms grid, written for this project from its callers:
// a grid control that keeps and draws its cells (no scroll bars, no in-place editor), and a
// grid filled from a DataTable.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.Grouping;
using Syncfusion.Styles;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Grid
{
	public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);
	public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);
	public delegate void GridPrepareViewStyleInfoEventHandler(object sender, GridPrepareViewStyleInfoEventArgs e);
	public delegate void GridRowColSizeChangedEventHandler(object sender, GridRowColSizeChangedEventArgs e);
	public delegate void GridRowColIndexChangedEventHandler(object sender, GridRowColIndexChangedEventArgs e);
	public delegate void GridRangeMovedEventHandler(object sender, GridRangeMovedEventArgs e);

	public class GridRowColSizeEventArgs : EventArgs
	{
		public int Index, Size;
		public bool Handled;
	}

	public class GridPrepareViewStyleInfoEventArgs : EventArgs
	{
		public int RowIndex, ColIndex;
		public GridStyleInfo Style;
	}

	public class GridSaveCellInfoEventArgs : GridPrepareViewStyleInfoEventArgs
	{
	}

	public class GridRowColSizeChangedEventArgs : EventArgs
	{
	}

	public class GridRowColIndexChangedEventArgs : EventArgs
	{
	}

	public class GridRangeMovedEventArgs : EventArgs
	{
		public int From, Count, Target;
	}

	public enum GridScrollbarMode
	{
		Disabled
	}

	public class GridRows
	{
		public Dictionary<int, bool> Hidden = new Dictionary<int, bool>();
	}

	public class GridProperties
	{
		public bool RowHeaders = true;
	}

	/// <summary>
	/// A grid of cells that it draws. It keeps its cells and column widths itself, so its Model
	/// is the grid. Row 0 is the header row, column 0 the row header.
	/// </summary>
	public class GridControl : Control
	{
		/// <summary>
		/// Cells by column, then row; a cell is made on first use.
		/// </summary>
		List<Dictionary<int, GridStyleInfo>> cells = new List<Dictionary<int, GridStyleInfo>>() { new Dictionary<int, GridStyleInfo>() };
		const int DefaultColWidth = 64;
		List<int> widths = new List<int>() { DefaultColWidth };
		Rectangle? gridBounds;
		int leftColIndex = 1;

		public GridControl()
		{
			this.Rows = new GridRows();
			this.Cols = new GridCols() { Grid = this };
			this.ColWidths = new GridColWidths() { Grid = this };
			this.Properties = new GridProperties();
			this.TableStyle = new GridStyleInfo();
			this.DefaultRowHeight = 20;
			this.BackColor = SystemColors.Window;
		}

		public GridControl Model
		{
			get { return this; }
		}

		public GridRows Rows { get; private set; }
		public GridCols Cols { get; private set; }
		public GridColWidths ColWidths { get; private set; }
		public GridProperties Properties { get; private set; }
		public GridStyleInfo TableStyle { get; set; }
		public GridScrollbarMode VScrollBehavior { get; set; }
		public GridScrollbarMode HScrollBehavior { get; set; }
		public int DefaultRowHeight { get; set; }
		public int RowCount { get; set; }

		public int ColCount
		{
			get { return this.cells.Count - 1; }
			set
			{
				for (int col = this.ColCount; col > value; col--)
				{
					this.cells.RemoveAt(col);
					this.widths.RemoveAt(col);
				}
				for (int col = this.ColCount; col < value; col++)
				{
					this.cells.Add(new Dictionary<int, GridStyleInfo>());
					this.widths.Add(DefaultColWidth);
				}
			}
		}

		public GridStyleInfo this[int row, int col]
		{
			get
			{
				GridStyleInfo cell;
				if (!this.cells[col].TryGetValue(row, out cell))
					this.cells[col][row] = cell = new GridStyleInfo() { Grid = this, RowIndex = row, ColIndex = col };
				return cell;
			}
		}

		/// <summary>
		/// The first column drawn after the row header.
		/// </summary>
		public int LeftColIndex
		{
			get { return this.leftColIndex; }
			set
			{
				this.leftColIndex = value;
				this.Invalidate();
				if (this.LeftColChanged != null)
					this.LeftColChanged(this, new GridRowColIndexChangedEventArgs());
			}
		}

		/// <summary>
		/// The area that cells are drawn in: the client area until it is set.
		/// </summary>
		public Rectangle GridBounds
		{
			get { return this.gridBounds ?? this.ClientRectangle; }
			set { this.gridBounds = value; }
		}

		public event GridRowColSizeEventHandler QueryColWidth;
		public event GridSaveCellInfoEventHandler SaveCellInfo;
		public event GridRowColSizeChangedEventHandler ColWidthsChanged;
		public event GridRangeMovedEventHandler ColsMoved;
		public event GridPrepareViewStyleInfoEventHandler PrepareViewStyleInfo;
		public event GridRowColIndexChangedEventHandler LeftColChanged;

		public void ResetGridBounds()
		{
			this.gridBounds = null;
		}

		internal void OnSaveCellInfo(GridStyleInfo cell)
		{
			this.Invalidate();
			if (this.SaveCellInfo != null)
				this.SaveCellInfo(this, new GridSaveCellInfoEventArgs() { RowIndex = cell.RowIndex, ColIndex = cell.ColIndex, Style = cell });
		}

		/// <summary>
		/// The style a cell is drawn with: TableStyle, the cell's over it, then PrepareViewStyleInfo.
		/// </summary>
		public GridStyleInfo GetViewStyleInfo(int row, int col)
		{
			GridStyleInfo style = new GridStyleInfo();
			style.ModifyStyle(this.TableStyle, StyleModifyType.Override);
			style.ModifyStyle(this[row, col], StyleModifyType.Override);
			if (this.PrepareViewStyleInfo != null)
				this.PrepareViewStyleInfo(this, new GridPrepareViewStyleInfoEventArgs() { RowIndex = row, ColIndex = col, Style = style });
			return style;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bounds = this.GridBounds;
			e.Graphics.SetClip(bounds);
			int y = bounds.Y;
			for (int row = 0; row <= this.RowCount && y < bounds.Bottom; row++)
			{
				bool hidden;
				if (this.Rows.Hidden.TryGetValue(row, out hidden) && hidden)
					continue;
				int x = bounds.X;
				for (int col = this.Properties.RowHeaders ? 0 : this.LeftColIndex; col <= this.ColCount; col = Math.Max(col + 1, this.LeftColIndex))
				{
					Rectangle cell = new Rectangle(x, y, this.ColWidths[col], this.DefaultRowHeight);
					GridStyleInfo style = this.GetViewStyleInfo(row, col);
					Color back = style.Interior.IsEmpty ? (row == 0 || col == 0 ? SystemColors.Control : this.BackColor) : style.Interior;
					using (Brush brush = new SolidBrush(back))
						e.Graphics.FillRectangle(brush, cell);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, x, y, cell.Width - 1, cell.Height - 1);
					using (Font font = new Font(this.Font, style.Font.Bold ? FontStyle.Bold : FontStyle.Regular))
						TextRenderer.DrawText(e.Graphics, style.Text, font, cell, this.ForeColor, style.TextAlign == GridTextAlign.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
					DrawBorder(e.Graphics, style.Borders.Top, cell, true);
					DrawBorder(e.Graphics, style.Borders.Bottom, cell, false);
					x = cell.Right;
				}
				y += this.DefaultRowHeight;
			}
		}

		static void DrawBorder(Graphics graphics, GridBorder border, Rectangle cell, bool top)
		{
			if (border != null)
			{
				int weight = (int)border.Weight;
				using (Brush brush = new SolidBrush(border.Color))
					graphics.FillRectangle(brush, cell.X, top ? cell.Y : cell.Bottom - weight, cell.Width, weight);
			}
		}

		public class GridCols
		{
			internal GridControl Grid;

			/// <summary>
			/// Moves count columns' cells and widths so that the first lands at target, then raises
			/// ColsMoved.
			/// </summary>
			public void MoveRange(int from, int count, int target)
			{
				Move(this.Grid.cells, from, count, target);
				Move(this.Grid.widths, from, count, target);
				for (int col = 0; col < this.Grid.cells.Count; col++)
				{
					foreach (GridStyleInfo cell in this.Grid.cells[col].Values)
						cell.ColIndex = col;
				}
				this.Grid.Invalidate();
				if (this.Grid.ColsMoved != null)
					this.Grid.ColsMoved(this.Grid, new GridRangeMovedEventArgs() { From = from, Count = count, Target = target });
			}

			static void Move<T>(List<T> list, int from, int count, int target)
			{
				List<T> moved = list.GetRange(from, count);
				list.RemoveRange(from, count);
				list.InsertRange(target, moved);
			}
		}

		public class GridColWidths
		{
			internal GridControl Grid;

			/// <summary>
			/// Reading raises QueryColWidth; setting raises ColWidthsChanged.
			/// </summary>
			public int this[int col]
			{
				get
				{
					GridRowColSizeEventArgs e = new GridRowColSizeEventArgs() { Index = col };
					if (this.Grid.QueryColWidth != null)
						this.Grid.QueryColWidth(this.Grid, e);
					return e.Handled ? e.Size : this.Grid.widths[col];
				}
				set
				{
					this.Grid.widths[col] = value;
					this.Grid.Invalidate();
					if (this.Grid.ColWidthsChanged != null)
						this.Grid.ColWidthsChanged(this.Grid, new GridRowColSizeChangedEventArgs());
				}
			}
		}
	}

	/// <summary>
	/// A grid showing a DataTable: a header row of column names, then a row for each data row.
	/// </summary>
	public class GridDataBoundGrid : GridControl
	{
		DataTable dataSource;

		public GridDataBoundGrid()
		{
			this.Binder = new GridBinder() { Grid = this };
		}

		public GridBinder Binder { get; private set; }

		public DataTable DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				this.ColCount = value.Columns.Count;
				this.RowCount = value.Rows.Count;
				this.Binder.InternalColumns.Clear();
				foreach (DataColumn column in value.Columns)
				{
					int col = column.Ordinal + 1;
					this.Binder.InternalColumns.Add(new GridBoundColumn() { MappingName = column.ColumnName, StyleInfo = new GridStyleInfo() });
					this[0, col].Text = column.ColumnName;
					for (int row = 1; row <= value.Rows.Count; row++)
					{
						this[row, col].CellValueType = column.DataType;
						this[row, col].CellValue = value.Rows[row - 1][column];
					}
				}
			}
		}
	}
}

namespace Syncfusion.Data
{
	public class GridBoundColumn
	{
		public string MappingName { get; set; }
		public GridStyleInfo StyleInfo { get; set; }
	}
}

namespace Syncfusion.Grouping
{
	/// <summary>
	/// Finds a bound column by its header text, so it follows column moves.
	/// </summary>
	public class GridBinder
	{
		internal GridDataBoundGrid Grid;

		public readonly List<GridBoundColumn> InternalColumns = new List<GridBoundColumn>();

		/// <summary>
		/// The grid column showing the bound column name, or -1.
		/// </summary>
		public int NameToColIndex(string name)
		{
			for (int col = 1; col <= this.Grid.ColCount; col++)
			{
				if (this.Grid[0, col].Text == name)
					return col;
			}
			return -1;
		}

		/// <summary>
		/// The index in InternalColumns of the column shown at colIndex, or -1.
		/// </summary>
		public int ColIndexToField(int colIndex)
		{
			string name = this.Grid[0, colIndex].Text;
			return this.InternalColumns.FindIndex(column => column.MappingName == name);
		}
	}
}
