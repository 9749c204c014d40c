/*
 * Base control for rulers. It holds the page geometry (offset, length, margins, unit size, step,
 * divisions) and a selection range, and paints them through the virtual Draw. Each setter ignores
 * unchanged values and calls InternalInvalidate. That call postpones the repaint while BeginUpdate
 * calls outnumber EndUpdate calls, so several values can be set with one redraw.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace JalveVex.Reporting.Windows.Forms
{
	/// <summary>
	/// Центральный класс для реализации линеек.
	/// </summary>
	[ToolboxItem(false)]
	class RulerBase : Control
	{
		protected const int BorderWidth = 0;

		public RulerBase()
		{
			// Repaints the whole control on resize, since a subclass's drawing can depend on
			// Width; double buffering avoids flicker.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
		}															   


		int freeSpace = 0;
		/// <summary>
		/// Размер свободного пространства
		/// </summary>
		[Category("Appearance"), DefaultValue(0)]
		public int FreeSpace
		{
			get
			{
				return freeSpace;
			}
			set
			{
				// Assigning the current value returns early and causes no repaint.
				if(value != freeSpace)
				{
					freeSpace = value;
					InternalInvalidate();
				}
			}
		}


		/// <summary>
		/// HRuler adds this offset after FreeSpace, so a negative value shifts the page left.
		/// </summary>
		float startPage;
		[Category("Appearance")]
		public float StartPage
		{
			get
			{
				return startPage;
			}
			set
			{
				if(value != startPage)
				{
					startPage = value;
					InternalInvalidate();
				}
			}
		}

		float pageLenght;
		[Category("Appearance")]
		public float PageLenght
		{
			get
			{
				return pageLenght;
			}
			set
			{
				if(value != pageLenght)
				{
					pageLenght = value;
					InternalInvalidate();
				}
			}
		}

		float nearMargin;
		[Category("Appearance")]
		public float NearMargin
		{
			get
			{
				return nearMargin;
			}
			set
			{
				if(value != nearMargin)
				{
					nearMargin = value;
					InternalInvalidate();
				}
			}
		}

		float farMargin;
		[Category("Appearance")]
		public float FarMargin
		{
			get
			{
				return farMargin;
			}
			set
			{
				if(value != farMargin)
				{
					farMargin = value;
					InternalInvalidate();
				}
			}
		}

		/// <summary>
		/// In HRuler, UnitSize times Step is the pixel gap between labelled marks; for example,
		/// UnitSize 10 and Step 5 put labels 0, 5, 10 fifty pixels apart.
		/// </summary>
		float unitSize;
		[Category("Appearance")]
		public float UnitSize
		{
			get
			{
				return unitSize;
			}
			set
			{
				if(value != unitSize)
				{
					unitSize = value;
					InternalInvalidate();
				}
			}
		}
		
		float step;
		[Category("Appearance")]
		public float Step
		{
			get
			{
				return step;
			}
			set
			{
				if(value != step)
				{
					step = value;
					InternalInvalidate();
				}
			}
		}
		/// <summary>
		/// Number of sub-intervals between labelled marks; HRuler draws Divisions minus one minor
		/// ticks, so 0 or 1 gives none.
		/// </summary>
		int divisions;
		[Category("Appearance")]
		public int Divisions
		{
			get
			{
				return divisions;
			}
			set
			{
				if(value != divisions)
				{
					divisions = value;
					InternalInvalidate();
				}
			}
		}


		bool selectionVisible = false;
		[Category("Appearance"), DefaultValue(false)]
		public bool SelectionVisible
		{
			get
			{
				return selectionVisible;
			}
			set
			{
				if(value != selectionVisible)
				{
					selectionVisible = value;
					InternalInvalidate();
				}
			}
		}


		/// <summary>
		/// HRuler measures the selection from the end of FreeSpace, not from StartPage.
		/// </summary>
		float selectionStart;
		[Category("Appearance")]
		public float SelectionStart
		{
			get
			{
				return selectionStart;
			}
			set
			{
				if(value != selectionStart)
				{
					selectionStart = value;
					InternalInvalidate();
				}
			}
		}
		
		float selectionEnd;
		[Category("Appearance")]
		public float SelectionEnd
		{
			get
			{
				return selectionEnd;
			}
			set
			{
				if(value != selectionEnd)
				{
					selectionEnd = value;
					InternalInvalidate();
				}
			}
		}
		
		protected virtual void Draw(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Exceptions from Draw are discarded, which leaves a partly drawn ruler, and
			// base.OnPaint still raises Paint.
			try
			{
				Draw(e);
			}
			catch
			{
			}
			base.OnPaint (e);
		}

		int updateCount = 0;
		bool delayedInvalidate = false;
		/// <summary>
		/// With no open update, this invalidates at once and clears the pending flag; inside a
		/// BeginUpdate block it only records that a repaint is due.
		/// </summary>
		protected void InternalInvalidate()
		{
			if(updateCount == 0)
			{
				Invalidate();
				delayedInvalidate = false;
			}
			else
			{
				delayedInvalidate = true;
			}
		}

		/// <summary>
		/// Calls nest, and each one must be matched by EndUpdate, or repainting stays suspended.
		/// </summary>
		public void BeginUpdate()
		{
			updateCount ++;
		}

		public void EndUpdate()
		{
			updateCount --;
			// Repaints only once the count is back to zero: after two BeginUpdate calls, the first
			// EndUpdate keeps the flag set and the second repaints.
			if(delayedInvalidate)
			{
				InternalInvalidate();
			}
		}
	}
}
