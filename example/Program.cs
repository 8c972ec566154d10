/*
 * Builds a three-column table of items, binds it to a grid that fills a form, has a totals-row
 * agent sum the Quantity and Price columns, and runs the form.
 */
using System;
using System.Data;
using System.Windows.Forms;

//Syncfusion References
using Syncfusion.Windows.Forms.Grid;

using Sage.Windows.Forms.AOF;

namespace Example
{
	/// <summary>
	/// Shows a bound grid with a totals row under it.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Item", typeof(string));
			table.Columns.Add("Quantity", typeof(int));
			table.Columns.Add("Price", typeof(decimal));
			table.Rows.Add("Pens", 12, 1.50m);
			table.Rows.Add("Paper", 3, 4.25m);
			// Ink's quantity is left empty as DBNull.
			table.Rows.Add("Ink", DBNull.Value, 9.99m);

			Form form = new Form();
			form.Text = "Totals row";
			GridDataBoundGrid grid = new GridDataBoundGrid();
			grid.Dock = DockStyle.Fill;
			grid.DataSource = table;
			form.Controls.Add(grid);

			GridTotalsRowAgent agent = new GridTotalsRowAgent();
			agent.GridReference = grid;
			agent.ColumnWiseTotalsInfo.Add("Quantity", new GridColumnSummation());
			agent.ColumnWiseTotalsInfo.Add("Price", new GridColumnSummation());
			// The agent is activated last, after the grid is bound and both summed columns are
			// configured.
			agent.Activate();

			Application.Run(form);
		}
	}
}
