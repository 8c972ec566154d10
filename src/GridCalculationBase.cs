using System;
using System.Windows.Forms;
using System.ComponentModel;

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
	/// Provides base class behavior for a simple calculation implementation.
	/// </summary>
	/// <remarks>
	/// <para>ICalculation classes provide support and perform calculations for totals.</para>
	/// </remarks>
	public abstract class GridCalculationBase : ICalculation, IRequireGridDataBoundGrid
	{
		GridDataBoundGrid _gridReference;
		int _colIndex;
		/// <summary>
		/// Whether RefreshGrid repaints the grid; defaults to true so refreshes happen unless a
		/// caller turns them off.
		/// </summary>
		bool _bGridRefreshEnabled = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:GridCalculationBase"/> class.
		/// </summary>
		public GridCalculationBase()
		{
		}

		/// <summary>
		/// Gets or sets the index of the grid column the calculation is applied to.
		/// </summary>
		public int GridColumnIndex
		{
			get { return _colIndex; }
			set { _colIndex = value; }
		}


		/// <summary>
		/// Returns the result of the calculation.
		/// </summary>
		public decimal Calculate()
		{
			// Calculate is the public entry point; derived classes supply the result through
			// OnCalculate, so every total passes through here.
			return this.OnCalculate();
		}

		/// <summary>
		/// Gets or sets the reference to the grid.
		/// </summary>
		/// <remarks>This property is intended for internal use only.</remarks>
		[Browsable(false)]
		[Obsolete("Temporary variable, Do not use")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Grid
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

        #region IRequireGridDataBoundGrid Members
        
        /// <summary>
        /// Must be set before Calculate or RefreshGrid runs; both dereference it without a null
        /// check.
        /// </summary>
        public GridDataBoundGrid GridReference
		{
			get { return _gridReference; }
			set { _gridReference = value; }
		}
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool GridRefreshEnabled
        {
            get { return _bGridRefreshEnabled; }
            set { _bGridRefreshEnabled = value; }
        }

        /// <summary>
        /// Refreshes GridReference only while GridRefreshEnabled is true, letting callers batch
        /// several changes into one repaint.
        /// </summary>
        protected void RefreshGrid()
        {
            if (GridRefreshEnabled)
                GridReference.Refresh();
        }
	    
        #endregion

        /// <summary>
		/// Derived classes should override this method to provide calculation support.
		/// </summary>
		/// <returns>0 by default, overriden classes should return a calculated value.</returns>
		protected virtual decimal OnCalculate()
		{
			// A calculation that does not override this always shows zero in the totals row.
			return 0;
		}
	}
}
