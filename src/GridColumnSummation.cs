using System;
using System.Windows.Forms;

//Syncfusion References
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Styles;
using Syncfusion.Data;

using Sage.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Sums the text of every data row in one column; the column index is set by the totals agent
	/// before each calculation.
	/// </summary>
	public class GridColumnSummation : GridCalculationBase
	{
		/// <summary>
		/// Computes the column wise total for the grid column specified using GridColumnIndex Property
		/// </summary>
		/// <returns>The Sum of all the numbers in the grid column.</returns>
		protected override decimal OnCalculate()
		{
			decimal total = 0;
			try
			{
				// Rows start at 1 because row 0 is the header row.
				for (int rowIndex = 1; rowIndex <= this.GridReference.Model.RowCount; rowIndex++)
				{
					string cellValue = this.GridReference.Model[rowIndex, GridColumnIndex].Text;
					// Empty cells count as zero; any text decimal.Parse rejects throws and ends in
					// the catch below; a missing GridReference is not caught.
					total += decimal.Parse((cellValue.Length > 0) ? cellValue : "0");
				}
			}
			catch (Exception e) when (e is FormatException || e is OverflowException)
			{
				// One unparsable cell, or a total too large for decimal, sets the whole total to
				// zero instead of a partial sum.
				total = 0;
			}
			return total;
		}
	}
}
