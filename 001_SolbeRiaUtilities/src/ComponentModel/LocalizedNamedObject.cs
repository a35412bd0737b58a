using System;
using System.Reflection;
using System.ComponentModel;

namespace SolbeRia.Utilities.ComponentModel {
	/// <summary>
	/// Represents a localizable object with a name.
	/// </summary>
	/// <remarks>
	/// This is an abstract class which by its self has very limited functionality.
	/// Thus subclasses are expected. Have a look at <see cref="LocalizedNamedType"/>
	/// <see cref="LocalizedNamedField"/> and <see cref="LocalizedNamedEnumVal"/>.
	/// </remarks>
	public abstract class LocalizedNamedObject<T> : Localizable {
		/// <summary>
		/// The object in question.
		/// </summary>
		private T obj = default(T);

		/// <summary>
		/// Consructor.
		/// </summary>
		protected LocalizedNamedObject(T obj, LocalizationHandlerDelegate handler) {
			this.obj = obj;
			this.LocalizationHandler = handler;
		}

		/// <summary>
		/// The object this <see cref="LocalizedNamedObject{T}"/> represents.
		/// </summary>
		[Browsable(false)]
		public T Object {
			get { return obj; }
			set { obj = value; }
		}

		/// <summary>
		/// Get the name of the <see cref="Object"/>. If a <see cref="Localizable.LocalizationHandler"/> is
		/// registered the name will be retrived via this.
		/// </summary>
		/// <returns>The name</returns>
		public string GetName() {
			// The name we are going to localize upon
			string name = null;

			if (obj == null) {
				return string.Empty;
			}

			// Have we got a localization handler. If so use it.
			if (LocalizationHandler != null) {
				// The localized name
				try {
					// Get a name. If nothing has been specified via the
					// LocalizationKeyAttribute, the name will be handled as spcified by
					// the MSDN documentation
					string key = GetResourceKey(obj);
					// Is there no key. Use the name
					if (key == null) {
						if (obj is System.Type) {
							key = ((System.Type)(object)obj).Name;
						}
						else if (obj is System.Enum) {
							key = obj.ToString();
						}
						else if (obj is FieldInfo) {
							key = ((FieldInfo)(object)obj).Name;
						}
					}

					// Do the localization
					name = Localize(key);
				}
				catch {
					// If the key could not be determined or localized, fall back below.
				}

				if (name == null) {
					name = Localize(obj.ToString());
				}
			}

			// If no localization, get default name.
			if (name == null) {
				return obj.ToString();
			}

			return name;
		}

		/// <summary>
		/// Return the name of the <see cref="Object"/>
		/// </summary>
		/// <returns>The name.</returns>
		public override string ToString() {
			return GetName();
		}

		/// <summary>
		/// Gets the localization resource as specified by the LocalizationKeyAttribute associated
		/// with a given object.
		/// </summary>
		/// <param name="obj">The object to examine</param>
		/// <returns>The name val</returns>
		public static string GetResourceKey(object obj) {
			LocalizationKeyAttribute[] key = null;

			if (obj is System.Type) {
				key = (LocalizationKeyAttribute[])((System.Type)obj)
					.GetCustomAttributes(typeof(LocalizationKeyAttribute), false);
			}
			else if (obj is System.Enum) {
				FieldInfo fieldInfo = obj.GetType().GetField(obj.ToString());
				if (fieldInfo != null) {
					// Get the name attribute of the enum value
					key = (LocalizationKeyAttribute[])fieldInfo
						.GetCustomAttributes(typeof(LocalizationKeyAttribute), false);
				}
			}
			else if (obj is FieldInfo) {
				FieldInfo fieldInfo = (FieldInfo)obj;
				key = (LocalizationKeyAttribute[])fieldInfo
					.GetCustomAttributes(typeof(LocalizationKeyAttribute), false);
			}

			if (key != null && key.Length > 0) {
				return key[0].Key;
			}

			return null;
		}
	}

	/// <summary>
	/// Represents a localizable type.
	/// </summary>
	public class LocalizedNamedType : LocalizedNamedObject<Type> {
		/// <summary>
		/// Consructor.
		/// </summary>
		public LocalizedNamedType(Type type, LocalizationHandlerDelegate handler) :
			base(type, handler) {
		}
	}

	/// <summary>
	/// Represents a localizable enum value.
	/// </summary>
	public class LocalizedNamedEnumVal : LocalizedNamedObject<Enum> {
		/// <summary>
		/// Consructor.
		/// </summary>
		public LocalizedNamedEnumVal(Enum enumVal, LocalizationHandlerDelegate handler) :
			base(enumVal, handler) {
		}
	}

	/// <summary>
	/// Represents a localizable field.
	/// </summary>
	public class LocalizedNamedField : LocalizedNamedObject<FieldInfo> {
		/// <summary>
		/// Consructor.
		/// </summary>
		public LocalizedNamedField(FieldInfo fieldInfo, LocalizationHandlerDelegate handler) :
			base(fieldInfo, handler) {
		}
	}
}
