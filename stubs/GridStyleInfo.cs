// Stand-in for Syncfusion's Windows Forms grid, written for this project from its callers:
// cell styles, each a bag of the properties that are set in it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Syncfusion.Styles;

namespace Syncfusion.Styles
{
	public enum StyleModifyType
	{
		Override
	}
}

namespace Syncfusion.Windows.Forms.Grid
{
	public enum GridTextAlign
	{
		Left,
		Right
	}

	public enum GridBorderStyle
	{
		Solid
	}

	/// <summary>
	/// Each weight is the line's width in pixels.
	/// </summary>
	public enum GridBorderWeight
	{
		Thick = 2,
		ExtraThick = 3
	}

	public class GridBorder
	{
		public readonly Color Color;
		public readonly GridBorderWeight Weight;

		public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight)
		{
			this.Color = color;
			this.Weight = weight;
		}
	}

	public class GridStyleInfoStore : Dictionary<string, object>
	{
		public object Clone()
		{
			GridStyleInfoStore copy = new GridStyleInfoStore();
			foreach (KeyValuePair<string, object> property in this)
				copy.Add(property.Key, property.Value);
			return copy;
		}
	}

	/// <summary>
	/// A cell's style; a property never set reads as its default.
	/// </summary>
	public class GridStyleInfo
	{
		/// <summary>
		/// The grid and cell that this style is, or null for a style of no cell.
		/// </summary>
		internal GridControl Grid;
		internal int RowIndex, ColIndex;

		public GridStyleInfo() : this(new GridStyleInfoStore())
		{
		}

		public GridStyleInfo(GridStyleInfoStore store)
		{
			this.Store = store;
		}

		public GridStyleInfoStore Store { get; private set; }

		/// <summary>
		/// Setting it on a grid's cell raises the grid's SaveCellInfo.
		/// </summary>
		public object CellValue
		{
			get { return this.Get<object>(); }
			set
			{
				this.Set(value);
				if (this.Grid != null)
					this.Grid.OnSaveCellInfo(this);
			}
		}

		/// <summary>
		/// CellValue as text, formatted with Format where one is set.
		/// </summary>
		public string Text
		{
			get
			{
				IFormattable value = this.CellValue as IFormattable;
				return (value != null && this.Format != null) ? value.ToString(this.Format, null) : Convert.ToString(this.CellValue);
			}
			set { this.CellValue = value; }
		}

		public string Format
		{
			get { return this.Get<string>(); }
			set { this.Set(value); }
		}

		public Type CellValueType
		{
			get { return this.Get<Type>(); }
			set { this.Set(value); }
		}

		public string Description
		{
			get { return this.Get<string>(); }
			set { this.Set(value); }
		}

		public GridTextAlign TextAlign
		{
			get { return this.Get<GridTextAlign>(); }
			set { this.Set(value); }
		}

		public Color Interior
		{
			get { return this.Get<Color>(); }
			set { this.Set(value); }
		}

		public GridFontInfo Font
		{
			get { return new GridFontInfo() { Style = this }; }
		}

		public GridBordersInfo Borders
		{
			get { return new GridBordersInfo() { Style = this }; }
		}

		public void ResetCellValue()
		{
			this.Store.Remove("CellValue");
		}

		/// <summary>
		/// Copies the properties set in style over this one's.
		/// </summary>
		public void ModifyStyle(GridStyleInfo style, StyleModifyType type)
		{
			foreach (KeyValuePair<string, object> property in style.Store)
				this.Store[property.Key] = property.Value;
		}

		internal T Get<T>([CallerMemberName] string name = null)
		{
			object value;
			return this.Store.TryGetValue(name, out value) ? (T)value : default(T);
		}

		internal void Set(object value, [CallerMemberName] string name = null)
		{
			this.Store[name] = value;
		}
	}

	public class GridFontInfo
	{
		internal GridStyleInfo Style;

		public bool Bold
		{
			get { return this.Style.Get<bool>(); }
			set { this.Style.Set(value); }
		}
	}

	public class GridBordersInfo
	{
		internal GridStyleInfo Style;

		public GridBorder Top
		{
			get { return this.Style.Get<GridBorder>(); }
			set { this.Style.Set(value); }
		}

		public GridBorder Bottom
		{
			get { return this.Style.Get<GridBorder>(); }
			set { this.Style.Set(value); }
		}
	}
}
