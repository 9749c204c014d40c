/*
 * Bundles seven independent refresh flags, each false until set, that a designer passes to its
 * tool controls; a tool such as DesignerToolBox checks only the flags it cares about in
 * UpdateTool, so one instance can ask for several kinds of update at once.
 */
namespace JalveVex.Reporting.Designer
{
	public class DesignerToolArgs
	{
		public bool UpdateErrorList{get{return updateErrorList;} set{updateErrorList = value;}}
		public bool DocumentChanged{get{return documentChanged;} set{documentChanged = value;}}
		public bool SelectionChange{get{return selectionChange;} set{selectionChange = value;}}
		public bool UpdateView{get{return updateView;} set{updateView = value;}}
		public bool UpdateActions{get{return updateActions;} set{updateActions = value;}}
		public bool UpdateScrolls{get{return updateScrolls;} set{updateScrolls = value;}}
		public bool Init{get{return init;} set{init = value;}}

		private bool updateErrorList = false;
		private bool documentChanged = false;
		private bool selectionChange = false;
		private bool updateView = false;
		private bool updateActions = false;
		private bool updateScrolls = false;
		private bool init = false;

		public DesignerToolArgs()
		{
		}
	}
}
