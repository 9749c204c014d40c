/*
 * Property grid tab with a localized name whose property list comes from ReportPropertyDescriptor,
 * so every property shown has a localized name and category. The overload that receives a context
 * stores it in a field before delegating. The context-free overload then builds the list with the
 * most recently received context.
 */
using System;
using System.Windows.Forms.Design;
using System.Drawing;
using System.IO;
using System.ComponentModel;

using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Property tab that shows report object properties with localized names.
	/// </summary>
	internal class ReportPropertyTab : PropertyTab
	{
		public override string TabName
		{
			get
			{
				return LocalizationManager.GetString("PropertyGrid", "Properties", "Properties");
			}

		}

		private static Bitmap LoadBitmap()
		{
			// The resource name is resolved relative to the namespace of ReportPropertyTab; null
			// is returned when no such resource exists.
			Stream manifestResourceStream = typeof(ReportPropertyTab).Assembly.GetManifestResourceStream(typeof(ReportPropertyTab), "ReportPropertyTab.bmp");
			Bitmap image = null;
			if (manifestResourceStream != null)
			{
				image = new Bitmap(manifestResourceStream);
				manifestResourceStream.Close();
			}
			return image;
		}

		public override Bitmap Bitmap
		{
			get
			{
				// Draws the loaded image at the origin onto a new 16 by 16 bitmap, cropping
				// anything larger; a new bitmap is built on each call.
				Bitmap img = LoadBitmap();
				Bitmap res = new Bitmap(16, 16);
				Graphics g = Graphics.FromImage(res);
				g.DrawImage(img, 0, 0);
				g.Dispose();
				img.Dispose();
				return res;
			}
		}

		/// <summary>
		/// The tab applies to any object.
		/// </summary>
		public override bool CanExtend(object extendee)
		{
			return true;
		}

		/// <summary>
		/// Last context passed to the context-taking overload; null until that overload is first
		/// called.
		/// </summary>
		private ITypeDescriptorContext context = null;


		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
		{
			return ReportPropertyDescriptor.GetProperties(component, attributes, context);
		}

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
		{
			this.context = context;
			return GetProperties(component, attributes);
		}

	}
}
