/*
 * Repositions or stretches rectangles so they line up with a bounding rectangle, one axis at a
 * time. The public Align applies the horizontal action and then the vertical action to each box
 * and returns the results in a new array.
 */
using System.Windows.Forms;
using System.Drawing;

using JalveVex.Basics.Drawing;


namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Has only static members, so the private constructor prevents instances.
	/// </summary>
	public sealed class Aligner
	{
		private Aligner()
		{
		}

		#region Implementation

		//Implementation

		private static VectorRect Align(VectorRect box,
			AlignAction action,
			VectorRect bounds,
			Direction direction
			)
		{
			Vector newLocation = box.Location;
			Vector newSize = box.Size;
			// AlignAction.None, or any value without a case, leaves location and size unchanged.
			switch(action)
			{
				case AlignAction.Near:
					newLocation[direction] = bounds.Location[direction];
					break;

				case AlignAction.Center:
					// Example: a bounds centre of 50 and a box size of 20 give a new location of
					// 40.
					newLocation[direction] = 
                        bounds.Center[direction]
							-box.Size[direction]/2f;
					break;

				case AlignAction.Far:
					// Example: a bounds location of 10, a bounds size of 100 and a box size of 30
					// give 80.
					newLocation[direction] = 
                        bounds.Location[direction]
							+bounds.Size[direction]
							-box.Size[direction];
					break;

				// The box is stretched to cover the bounds along this axis.
				case AlignAction.Justify:
					newLocation[direction] = bounds.Location[direction];
					newSize[direction] = bounds.Size[direction];
					break;
			} //switch
			//reconstruct vector rectangle
			return new VectorRect(newLocation, newSize);
		}

		#endregion

		#region Interface

		//Interface
		//Top level alignment
		public static VectorRect[] Align(
			VectorRect[] boxes,
			AlignAction hAction,
			AlignAction vAction,
			VectorRect alignBounds)
		{
			VectorRect[] result = new VectorRect[boxes.Length];

			// An empty input array gives an empty result.
			for(int i=0;i<boxes.Length;i++)
			{
				result[i] = Align(boxes[i],hAction,alignBounds,Direction.Horz);
				// The vertical pass takes the horizontal result as input, so both adjustments are
				// kept.
				result[i] = Align(result[i],vAction,alignBounds,Direction.Vert);
			}
			return result;
		}

		#endregion
	}
}
