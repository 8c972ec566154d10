using System.ComponentModel;

//Syncfusion References
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Base class of the agents that add behaviour to a GridDataBoundGrid.
	/// </summary>
	public abstract class GridAgentBase : Component
	{
		GridDataBoundGrid _gridReference;

		/// <summary>
		/// Gets or sets the grid the agent works on.
		/// </summary>
		public GridDataBoundGrid GridReference
		{
			get { return this._gridReference; }
			set { this._gridReference = value; }
		}

		/// <summary>
		/// Starts the agent; call it once GridReference is bound and the agent is set up.
		/// </summary>
		public void Activate()
		{
			this.OnActivate();
		}

		/// <summary>
		/// Called when the agent should get activated.
		/// </summary>
		protected abstract void OnActivate();

		/// <summary>
		/// Repaints GridReference.
		/// </summary>
		protected void RefreshGrid()
		{
			this.GridReference.Refresh();
		}
	}
}
