/*
 * Writes an object graph to XML and reads it back using reflection and the MetaType and
 * MetaProperty descriptions from TypeUtils. Each Serialize overload opens an XmlTextWriter in the
 * shared field w, runs SerializeRoot, and closes and clears the writer in a finally block.
 * SerializeEntity sends Atom, IEnumerable and Image values to their writers, recursing for child
 * entities and collection items. Each DeSerialize overload sets the shared field r, finds the
 * first element and rebuilds it as an Atom, matching child elements to public properties. Because
 * w and r are instance fields, calls on one instance must not overlap.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using JalveVex.Basics.Utils;

namespace JalveVex.Basics.Serialization {
	public class XmlSerializationManager {
		XmlTextWriter w;
		XmlTextReader r;

		public XmlSerializationManager() {
		}

		public void Serialize(object serilizableObject, Stream stream) {
			w = new XmlTextWriter(stream, Encoding.UTF8);
			try {
				SerializeRoot(serilizableObject);
			} finally {
				w.Close();
				w = null;
			}
		}

		public void Serialize(object serilizableObject, string fileName) {
			w = new XmlTextWriter(fileName, Encoding.UTF8);
			try {
				SerializeRoot(serilizableObject);
			} finally {
				w.Close();
				w = null;
			}
		}

		public void Serialize(object serilizableObject, TextWriter writer) {
			w = new XmlTextWriter(writer);
			try {
				SerializeRoot(serilizableObject);
			} finally {
				w.Close();
				w = null;
			}
		}

		void SerializeRoot(object serilizableObject) {
			w.Formatting = Formatting.Indented;
			// The true argument marks the document standalone, and the top entity is always tagged
			// "root" whatever its type.
			w.WriteStartDocument(true);
			SerializeEntity(serilizableObject, "root");
			w.WriteEndDocument();
		}

		/// <summary>
		/// The checks run in order, so an Atom that is also IEnumerable is written as an Atom; a
		/// value matching none of the three types writes nothing.
		/// </summary>
		void SerializeEntity(object o, string tagName) {
			if (o is Atom) {
				SerializeAtom(o, tagName);
				return;
			}
			if (o is IEnumerable) {
				SerializeEnumerable(o, tagName);
				return;
			}
			if (o is Image) {
				SerializeImage(o, tagName);
				return;
			} // if
		}

		void SerializeImage(object o, string tagName) {
			w.WriteStartElement(tagName);
			Image img = (Image)o;
			TypeConverter cnv = TypeDescriptor.GetConverter(typeof(Image));
			// The length attribute lets DeSerializeImage size its buffer before it decodes the
			// base64 text.
			byte[] ba = (byte[])cnv.ConvertTo(img, typeof(byte[]));
			w.WriteAttributeString("length", ba.Length.ToString());
			w.WriteBase64(ba, 0, ba.Length);
			w.WriteEndElement();
		}

		void SerializeEnumerable(object o, string tagName) {
			// The element is opened only on the first item, so an empty collection writes no
			// element at all.
			bool written = false;
			IEnumerable col = o as IEnumerable;
			IEnumerator e = col.GetEnumerator();
			while (e.MoveNext()) {
				if (!written) {
					written = true;
					w.WriteStartElement(tagName);
				}
				SerializeEntity(e.Current, "item");
			}
			if (written) {
				w.WriteEndElement();
			}
		}

		void SerializeAtom(object o, string tagName) {
			w.WriteStartElement(tagName);
			w.WriteAttributeString("type", o.GetType().FullName);
			MetaType mt = TypeUtils.FindMetaType(o.GetType());
			// Entity-mode properties are collected here and written after the loop, because XML
			// attributes must all come before any child element.
			Hashtable childProps = new Hashtable();
			foreach (MetaProperty pr in mt.Properties.Values) {
				object propVal = pr.GetValue(o);
				// Null values and values NeedSerialize rejects are left out, so on reading those
				// properties keep what the constructor set.
				if (pr.NeedSerialize(o, propVal) && propVal != null) {
					if (pr.StoredMode == StoredModes.Attribute) {
						SerializeValue(propVal, pr);
					}
					if (pr.StoredMode == StoredModes.Entity) {
						childProps.Add(pr.Name, propVal);
					} // if
				} 
			} // foreach
			foreach(string key in childProps.Keys) {
				SerializeEntity(childProps[key], key);
			} 
			w.WriteEndElement();
		}

		void SerializeValue(object value, MetaProperty prop) {
			// The invariant form matches the ConvertFromInvariantString used when reading, so
			// values round-trip regardless of the current culture.
			string val = prop.Converter.ConvertToInvariantString(value);
			w.WriteAttributeString(prop.Name, val);
		}

		public object DeSerialize(Stream stream) {
			r = new XmlTextReader(stream);
			// A null resolver keeps the reader from fetching external resources referenced by the
			// document.
			r.XmlResolver = null;
			object res = DeSerializeRoot();
			r.Close();
			r = null;
			return res;
		}

		public object DeSerialize(string fileName) {
			Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			try {
				return DeSerialize(stream);
			} finally {
				stream.Close();
			}
		}

		public object DeSerialize(TextReader reader) {
			r = new XmlTextReader(reader);
			r.XmlResolver = null;
			object res = DeSerializeRoot();
			r.Close();
			r = null;
			return res;
		}

		private MethodInfo FindAddMethod(Type t) {
			MethodInfo m = t.GetMethod("Add");
			// Only an Add that takes exactly one argument qualifies, because deserialization calls
			// it with a single item.
			if (m != null && m.GetParameters().Length == 1) return m;
			return null;
		}

		private void ReadElement() {
			while (r.Read()) {
				if (r.NodeType == XmlNodeType.Element) return;
			}
		}

		private void ReadEndElement() {
			while (r.Read()) {
				if (r.NodeType == XmlNodeType.EndElement) return;
			}
		}

		private object DeSerializeRoot() {
			ReadElement();
			return DeSerializeAtom();
		}

		private object DeSerializeImage() {
			string l = r.GetAttribute("length");
			int len = int.Parse(l);
			byte[] ba = new byte[len];
			r.ReadBase64(ba, 0, len);
			MemoryStream ms = new MemoryStream(ba);
			// The MemoryStream is left open because Image.FromStream needs its stream for as long
			// as the image is used.
			Image img = Image.FromStream(ms);
			return img;
		}

		private object DeSerializeAtom() {
			string tn = r.GetAttribute("type");
			Type t = TypeUtils.FindType(tn);
			object res = null;
			// If FindType finds no type or it is not an Atom, the element yields null.
			if (t != null && typeof(Atom).IsAssignableFrom(t)) {
				// The type needs a public parameterless constructor; otherwise GetConstructor
				// returns null and the Invoke call fails.
				res = t.GetConstructor(new Type[] {}).Invoke(null);
				MetaType metaType = TypeUtils.FindMetaType(t);
				while (r.MoveToNextAttribute()) {
					if (r.Name == "type" || r.Name == "id") continue;
					MetaProperty prop = metaType.FindProperty(r.Name);
					if (prop != null) {
						object value = prop.Converter.ConvertFromInvariantString(r.Value);
						prop.SetValue(res, value);
					} 
				} 
				// Returning to the element makes Depth and IsEmptyElement describe the element
				// rather than its last attribute.
				r.MoveToElement();
				int depth = r.Depth;
				if (!r.IsEmptyElement) {
					while (r.Read()) {
						if (r.NodeType == XmlNodeType.EndElement && r.Depth == depth) break;
						// Only direct children are matched; for a root at depth 0 those are at
						// depth 1, while collection items sit at depth 2.
						if (r.NodeType != XmlNodeType.Element || r.Depth != depth + 1) continue;
						PropertyInfo prop = t.GetProperty(r.Name);
						if (prop != null) {
							// Items are appended to the collection the object already holds; the
							// property is never replaced, so if it is null the items are skipped.
							if (prop.PropertyType.GetInterface("IEnumerable") != null) {
								MethodInfo meth = FindAddMethod(prop.PropertyType);
								object col = prop.GetValue(res, null);
								if (meth != null && col != null) {
									if (!r.IsEmptyElement) {
										while (r.Read()) {
											// This stops at the collection's own end tag, one
											// level below the owning element.
											if (r.NodeType == XmlNodeType.EndElement && r.Depth == depth + 1) break;
											if (r.NodeType == XmlNodeType.Element && r.Depth == depth + 2) {
												object item = DeSerializeAtom();
												meth.Invoke(col, new object[] { item });
											} 
										} // while
									} 
								} 
							}
							if (prop.PropertyType.IsSubclassOf(typeof(Atom))) {
								object po = DeSerializeAtom();
								prop.SetValue(res, po, null);
							}
							if (prop.PropertyType.IsSubclassOf(typeof(Image)) || prop.PropertyType == typeof(Image)) {
								object im = DeSerializeImage();
								prop.SetValue(res, im, null);
							}
						} 
					} // while 
				} 
			} 
			return res;
		}
	}
}
