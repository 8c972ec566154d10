//Syncfusion References
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Implemented by classes that work on a GridDataBoundGrid.
	/// </summary>
	public interface IRequireGridDataBoundGrid
	{
		/// <summary>
		/// Gets or sets the grid worked on.
		/// </summary>
		GridDataBoundGrid GridReference { get; set; }
	}
}
