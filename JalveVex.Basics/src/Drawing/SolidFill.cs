namespace JalveVex.Basics.Drawing 
{
	/// <summary><b>SolidFill</b> - pattern of filling as solid color</summary>
	public class SolidFill:FillPattern
	{
		/// <summary>Background color</summary>
		private System.Drawing.Color color=System.Drawing.Color.White;

		/// <summary>initializes new instance</summary>
		public SolidFill(){}
		/// <summary>initializes new instance with specified parameters</summary>
		/// <param name="color">color for an instance</param>
		public SolidFill(System.Drawing.Color color):base(){this.color=color;}
	
		/// <summary>Background color</summary>
		[Stored(StoredModes.Value)]
		public System.Drawing.Color Color{get{return color;}set{color=value;}}
	
		/// <summary>does "Color" should be serialized.</summary>
		public bool ShouldSerializeColor(){return !(color==System.Drawing.Color.White);}
	
		/// <summary>
		/// A new brush is made on every call, and the caller must dispose it. The rectangle is
		/// ignored because the colour is uniform.
		/// </summary>
		public override System.Drawing.Brush CreateBrush(System.Drawing.RectangleF rect)
		{
			return new System.Drawing.SolidBrush(color);
		}
	
		public override System.Drawing.Color GetReplaceColor()
		{
			return color;
		}

		/// <summary>
		/// The colour is the only field declared in this class, so it is the only value passed on.
		/// </summary>
		public override object Clone()
		{
			return new JalveVex.Basics.Drawing.SolidFill(Color);
		}
	}
}
