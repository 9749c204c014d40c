using System.Collections;

namespace JalveVex.Reporting.CommandModel
{
	/// <summary>
	/// Commands recorded between BeginCommand and EndCommand, undone and redone as one step.
	/// Undo runs them in reverse order.
	/// </summary>
	public class CommandGroup : Command
	{
		private ArrayList commands = new ArrayList();

		public void Add(Command command)
		{
			commands.Add(command);
		}

		public int Count
		{
			get { return commands.Count; }
		}

		public override void Do()
		{
			foreach (Command command in commands)
				command.Do();
		}

		public override void Undo()
		{
			for (int i = commands.Count - 1; i >= 0; i--)
				((Command)commands[i]).Undo();
		}
	}
}
