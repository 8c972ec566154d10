//Syncfusion References
using Syncfusion.Windows.Forms.Grid;

namespace Sage.AOF
{
	/// <summary>
	/// Finds the bound columns of a GridDataBoundGrid; both lookups follow column moves.
	/// </summary>
	public static class GridUtility
	{
		/// <summary>
		/// Returns the column index at which the grid now shows the bound column mappingName.
		/// </summary>
		public static int GetColumnIndex(GridDataBoundGrid grid, string mappingName)
		{
			return grid.Binder.NameToColIndex(mappingName);
		}

		/// <summary>
		/// Returns the mapping name of the bound column shown at colIndex.
		/// </summary>
		public static string GetColumnName(GridDataBoundGrid grid, int colIndex)
		{
			return grid.Binder.InternalColumns[grid.Binder.ColIndexToField(colIndex)].MappingName;
		}
	}
}
