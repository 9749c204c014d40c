/*
 * A navigation target given as a page number and a vertical offset.
 */
namespace JalveVex.Reporting.View
{
	internal class NavigatePosition
	{
		public int Page;
		public float Y;
		public NavigatePosition(int page, float y)
		{
			this.Page = page;
			this.Y = y;
		}
	}
}
