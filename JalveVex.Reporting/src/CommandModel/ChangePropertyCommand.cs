/*
 * Replays a property change by reflection. Do writes newValue and Undo writes oldValue, both
 * through the property named propertyName.
 */
namespace JalveVex.Reporting.CommandModel
{
	/// <summary>
	/// A property of target that changed from oldValue to newValue.
	/// </summary>
	public class ChangePropertyCommand : Command
	{
		private object target;
		private string propertyName;
		private object newValue;
		private object oldValue;

		public ChangePropertyCommand(object target, string propertyName, object newValue, object oldValue)
		{
			this.target = target;
			this.propertyName = propertyName;
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		public override void Do()
		{
			SetValue(newValue);
		}

		public override void Undo()
		{
			SetValue(oldValue);
		}

		private void SetValue(object value)
		{
			// The property is looked up on target's runtime type on each call, so propertyName
			// must name a public property that has a setter.
			target.GetType().GetProperty(propertyName).SetValue(target, value, null);
		}
	}
}
