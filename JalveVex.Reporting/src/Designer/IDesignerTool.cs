/*
 * Interface for designer tools that refresh from DesignerToolArgs and accept status text.
 */
namespace JalveVex.Reporting.Designer
{
	public interface IDesignerTool
	{
		void UpdateTool(DesignerToolArgs arg);
		void SetStatusText(string text);
	}
}
