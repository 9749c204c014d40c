/*
 * Contract for items that report and render slices of a given height.
 */
namespace JalveVex.Reporting.DOM
{
	public interface IBreakable
	{
		bool CanBreak{get;}
		bool Rendered{get;}
		int SliceCount{get;}
		float GetSliceHeight(float freeHeight);
		float RenderSlice(float height);
	}
}
