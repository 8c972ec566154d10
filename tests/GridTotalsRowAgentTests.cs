/*
 * Tests the totals-row agent on a real grid in a shown form. Each test first chooses a calculation
 * for each bound column. It then binds rows and activates the agent through Activate. Finally it
 * checks the totals grid that the agent adds inside the bound grid: its values, style and
 * recalculation, how it follows column moves, widths, scrolling and layout, custom calculations,
 * and cleanup on Dispose.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

//Syncfusion References
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Tests
{
	/// <summary>
	/// The agent's jobs, on a grid in a shown form as a program joins them. Grid columns: 1 Item
	/// (text), 2 Quantity (int), 3 Price (decimal).
	/// </summary>
	public class GridTotalsRowAgentTests : IDisposable
	{
		Form form = new Form();
		GridDataBoundGrid grid = new GridDataBoundGrid();
		GridTotalsRowAgent agent = new GridTotalsRowAgent();

		/// <summary>
		/// The form is shown so the grid gets a real layout, which the layout test relies on.
		/// </summary>
		public GridTotalsRowAgentTests()
		{
			this.grid.Dock = DockStyle.Fill;
			this.form.Controls.Add(this.grid);
			this.form.Show();
			this.agent.GridReference = this.grid;
		}

		public void Dispose()
		{
			this.agent.Dispose();
			this.form.Dispose();
		}

		/// <summary>
		/// Binds the rows, activates the agent and returns the totals row it added, or null.
		/// </summary>
		GridControl Activate(params object[][] rows)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Item", typeof(string));
			table.Columns.Add("Quantity", typeof(int));
			table.Columns.Add("Price", typeof(decimal));
			foreach (object[] row in rows)
				table.Rows.Add(row);
			this.grid.DataSource = table;
			this.agent.Activate();
			// The totals row is the grid's only child GridControl. SingleOrDefault returns null
			// when the agent added none and throws if there are several.
			return this.grid.Controls.OfType<GridControl>().SingleOrDefault();
		}

		/// <summary>
		/// Returns 1, 2, 3 on successive calls, so a test can count recalculations. It also calls
		/// RefreshGrid, so repaints can be observed.
		/// </summary>
		class CountingCalculation : GridCalculationBase
		{
			public int Count;

			protected override decimal OnCalculate()
			{
				this.RefreshGrid();
				return ++this.Count;
			}
		}

		class PlainCalculation : GridCalculationBase
		{
		}

		[Fact]
		public void TotalsRowShowsStyledSumsUnderConfiguredColumns()
		{
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			this.agent.ColumnWiseTotalsInfo.Add("Price", new GridColumnSummation());
			GridControl totals = this.Activate(new object[] { "Pens", 12, 1.50m }, new object[] { "Ink", 3, 4.25m });

			// Quantity is 12 + 3 = 15 and Price is 1.50 + 4.25 = 5.75. Item has no calculation, so
			// its total stays null.
			Assert.Equal(new object[] { null, 15m, 5.75m }, Enumerable.Range(1, 3).Select(col => totals[1, col].CellValue));
			GridStyleInfo style = totals.GetViewStyleInfo(1, 2);
			Assert.True(style.Font.Bold);
			Assert.Equal(GridTextAlign.Right, style.TextAlign);
			Assert.Equal(Color.Orange, style.Borders.Top.Color);
			Assert.Equal(Color.Orange, style.Borders.Bottom.Color);
			Assert.Equal(" ", totals.GetViewStyleInfo(1, 0).Text);
		}

		[Fact]
		public void GridWithNoRowsGetsNoTotalsRow()
		{
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			Assert.Null(this.Activate());
		}

		[Fact]
		public void SummationCountsEmptyCellsAsZeroIsZeroOnTextAndNeedsAGrid()
		{
			this.agent.ColumnWiseTotalsInfo.Add("Item", new GridColumnSummation());
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			GridControl totals = this.Activate(new object[] { "2", 5, 1m }, new object[] { "two", DBNull.Value, 1m });

			// The DBNull quantity adds nothing, so 5 + 0 = 5. The text column sums to 0 even
			// though one of its values reads "2".
			Assert.Equal(5m, totals[1, 2].CellValue);
			Assert.Equal(0m, totals[1, 1].CellValue);
			Assert.Throws<NullReferenceException>(() => new GridColumnSummation().Calculate());
		}

		[Fact]
		public void SavedCellRecalculatesItsColumnAndCalculateTotalsEveryColumn()
		{
			CountingCalculation counting = new CountingCalculation();
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			this.agent.ColumnWiseTotalsInfo.Add("Price", counting);
			GridControl totals = this.Activate(new object[] { "Pens", 12, 1m }, new object[] { "Ink", 3, 1m });

			// Changing quantity 3 to 10 gives 12 + 10 = 22. Count stays at 1 from activation, so
			// only the edited column is recalculated.
			this.grid.Model[2, 2].CellValue = 10;
			Assert.Equal(22m, totals[1, 2].CellValue);
			Assert.Equal(1, counting.Count);

			this.grid.Model[1, 2].Format = "000";
			// Every column is recomputed, so the Price calculation now returns 2. The totals cell
			// takes the grid cell's Format and value type, so 22 reads "022".
			this.agent.CalculateTotals();
			Assert.Equal("022", totals[1, 2].Text);
			Assert.Equal(typeof(int), totals[1, 2].CellValueType);
			Assert.Equal(2m, totals[1, 3].CellValue);
		}

		[Fact]
		public void TotalsRowFollowsMovesWidthsScrollingAndLayout()
		{
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			GridControl totals = this.Activate(new object[] { "Pens", 12, 1m });

			// Column 2 is removed and reinserted at index 3, so Quantity now shows at column 3.
			this.grid.Cols.MoveRange(2, 1, 3);
			Assert.Equal(12m, totals[1, 3].CellValue);
			this.grid.Model[1, 3].CellValue = 7;
			Assert.Equal(7m, totals[1, 3].CellValue);

			int repaints = 0;
			totals.Invalidated += delegate { repaints++; };
			this.grid.Model.ColWidths[3] = 100;
			Assert.Equal(100, totals.Model.ColWidths[3]);
			Assert.NotEqual(0, repaints);

			this.grid.LeftColIndex = 2;
			Assert.Equal(2, totals.LeftColIndex);

			this.form.ClientSize = new Size(300, 200);
			// With the default row height of 20, the single totals row is expected to span from y
			// 180 to the grid's bottom edge at 200.
			Assert.Equal(new Rectangle(0, 200 - this.grid.DefaultRowHeight, 300, this.grid.DefaultRowHeight), totals.Bounds);
		}

		[Fact]
		public void OwnCalculationsSupplyTotalsAndRefreshOnlyWhileEnabled()
		{
			CountingCalculation counting = new CountingCalculation();
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", counting);
			this.agent.ColumnWiseTotalsInfo.Add("Price", new PlainCalculation());
			GridControl totals = this.Activate(new object[] { "Pens", 12, 1m });

			Assert.Equal(1m, totals[1, 2].CellValue);
			Assert.Equal(0m, totals[1, 3].CellValue);

			int repaints = 0;
			this.grid.Invalidated += delegate { repaints++; };
			// While refresh is disabled, the calculation's RefreshGrid call must not repaint the
			// grid.
			counting.GridRefreshEnabled = false;
			this.agent.CalculateTotals();
			Assert.Equal(0, repaints);
			counting.GridRefreshEnabled = true;
			this.agent.CalculateTotals();
			Assert.NotEqual(0, repaints);
		}

		[Fact]
		public void DisposeRemovesTotalsRowAndStopsFollowingTheGrid()
		{
			this.agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			GridControl totals = this.Activate(new object[] { "Pens", 12, 1m });

			this.agent.Dispose();
			Assert.Empty(this.grid.Controls);
			// After Dispose, an edit no longer reaches the totals grid, which keeps its old 12.
			this.grid.Model[1, 2].CellValue = 7;
			Assert.Equal(12m, totals[1, 2].CellValue);
		}
	}
}
