using System;
using System.ComponentModel;
using System.Reflection;

namespace SolbeRia.Utilities.ComponentModel
{
    /// <summary>
    /// Serves for providing dynamically-generated properties shown in PropertyGrid component.
    /// Allows replacement of the property name and changing the property type.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor, ICloneable
    {
        private string m_name;
        private string m_category;
        private object m_objectBasedProperty;
        private System.Type m_propertyType;

        /// <summary>
        /// True if the property is read-only
        /// </summary>
        private bool m_readOnly;

        /// <summary>
        /// An optional property owner. Typically used to specify an object instance that
        /// contains a field this property will overlay.
        /// </summary>
        private object m_owner;

        /// <summary>
        /// Creates a new customized property descriptor based on object information.
        /// </summary>
        /// <param name="owner">Owner that contains the member to serve for.</param>
        /// <param name="category">Category to assign to the property.</param>
        /// <param name="name">Name to assign to the property.</param>
        /// <param name="objectBasedProperty">
        ///		Object that contains information about the property.
        ///		Could be one of:
        ///			System.Reflection.PropertyInfo
        ///			System.Reflection.FieldInfo
        /// </param>
        /// <param name="readOnly">True if the property is read-only.</param>
        /// <param name="attributes">Zero or more attributes to apply to the descriptor.</param>
        public CustomPropertyDescriptor(object owner, string category, string name, object objectBasedProperty, bool readOnly, Attribute[] attributes) : base(name, attributes)
        {
            m_name = name;
            m_readOnly = readOnly;
            m_category = category;
            m_owner = owner;
            m_objectBasedProperty = objectBasedProperty;
        }

        /// <summary>
        /// Creates a new customized property descriptor based on object information,
        /// with optional setting the type of field to be converted to.
        /// </summary>
        /// <param name="owner">Owner that contains the member to serve for.</param>
        /// <param name="category">Category to assign to the property.</param>
        /// <param name="name">Name to assign to the property.</param>
        /// <param name="objectBasedProperty">
        ///		Object that contains information about the property.
        ///		Could be one of:
        ///			System.Reflection.PropertyInfo
        ///			System.Reflection.FieldInfo
        /// </param>
        /// <param name="propertyType">
        ///		A type to consider as the original property type.
        ///		If the type is specified (not null), the objectBasedProperty
        ///		may have a type different than the specified one.
        ///		If the value is not specified (null), the property type is taken
        ///		from the objectBasedProperty.PropertyType value.
        /// </param>
        /// <param name="readOnly">True if the property is read-only.</param>
        /// <param name="attributes">Zero or more attributes to apply to the descriptor.</param>
        public CustomPropertyDescriptor(object owner, string category, string name, object objectBasedProperty, System.Type propertyType, bool readOnly, Attribute[] attributes) : base(name, attributes)
        {
            m_name = name;
            m_readOnly = readOnly;
            m_category = category;
            m_owner = owner;
            m_objectBasedProperty = objectBasedProperty;
            m_propertyType = propertyType;
        }

        /// <summary>Override.</summary>
        public override string Category { get { return m_category; } }

        /// <summary>Override.</summary>
        public override TypeConverter Converter
        {
            get
            {
                TypeConverterAttribute typeConverterAttribute = (TypeConverterAttribute)Attributes[typeof(TypeConverterAttribute)];
                if (typeConverterAttribute.ConverterTypeName != null && typeConverterAttribute.ConverterTypeName.Length > 0)
                {
                    return base.Converter;
                }
                else
                {
                    if (m_propertyType != null)
                    {
                        return TypeDescriptor.GetConverter(m_propertyType);
                    }
                    else if (m_objectBasedProperty is PropertyInfo)
                    {
                        // If no explicit conversion is stated is Attributes,
                        // it may stated in the PropertyInfo of the object-based property descriptor.
                        TypeConverterAttribute[] converterTypeAttributes = (TypeConverterAttribute[])(m_objectBasedProperty as PropertyInfo).GetCustomAttributes(typeof(TypeConverterAttribute), true);
                        if (converterTypeAttributes != null && converterTypeAttributes.Length == 1)
                        {
                            if (converterTypeAttributes[0].ConverterTypeName != null && converterTypeAttributes[0].ConverterTypeName != String.Empty)
                            {
                                System.Type type = System.Type.GetType(converterTypeAttributes[0].ConverterTypeName);
                                if (type != null && typeof(TypeConverter).IsAssignableFrom(type))
                                {
                                    return (TypeConverter)CreateInstance(type);
                                }
                            }
                        }
                    }
                }
                return base.Converter;
            }
        }

        /// <summary>Override.</summary>
        public override string DisplayName { get { return m_name; } }

        /// <summary>Override.</summary>
        public override System.Type ComponentType { get { return (m_owner is System.Type) ? (System.Type)m_owner : m_owner.GetType(); } }

        /// <summary>Override.</summary>
        public override bool IsReadOnly { get { return m_readOnly; } }

        /// <summary>Override.</summary>
        public override System.Type PropertyType
        {
            get
            {
                if (m_propertyType != null)
                {
                    return m_propertyType;
                }
                else if (m_objectBasedProperty is PropertyInfo)
                {
                    return (m_objectBasedProperty as PropertyInfo).PropertyType;
                }
                else if (m_objectBasedProperty is FieldInfo)
                {
                    return (m_objectBasedProperty as FieldInfo).FieldType;
                }
                return null;
            }
        }

        /// <summary>Override.</summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>Override.</summary>
        public override object GetValue(object component)
        {
            if (m_objectBasedProperty is PropertyInfo)
            {
                return (m_objectBasedProperty as PropertyInfo).GetValue(component, new object[0]);
            }
            else if (m_objectBasedProperty is FieldInfo)
            {
                return (m_objectBasedProperty as FieldInfo).GetValue(component);
            }
            return null;
        }

        /// <summary>Override.</summary>
        public override void ResetValue(object component)
        {
            // No implementation to do
        }

        /// <summary>Override.</summary>
        public override void SetValue(object component, object value)
        {
            if (m_objectBasedProperty is PropertyInfo)
            {
                (m_objectBasedProperty as PropertyInfo).SetValue(component, value, new object[0]);
            }
            else if (m_objectBasedProperty is FieldInfo)
            {
                (m_objectBasedProperty as FieldInfo).SetValue(component, value);
            }
        }

        /// <summary>Override.</summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Clones this instance and all its members except references.
        /// </summary>
        /// <returns>A clone.</returns>
        public virtual object Clone()
        {
            return new CustomPropertyDescriptor(Owner, Category, Name, m_objectBasedProperty, m_propertyType, m_readOnly, AttributeArray);
        }

        /// <summary>
        /// Gets the member this instance serves for.
        /// </summary>
        public object ObjectBasedProperty { get { return m_objectBasedProperty; } }

        /// <summary>
        /// Gets a type specified for this property.
        /// </summary>
        public System.Type ObjectBasedPropertyType { get { return m_propertyType; } }

        /// <summary>
        /// Gets or sets a PropertyOwner.
        /// This property is defined as an object, because it may be either a System.Type, or
        /// an instance of the class (typically, this value is not required, however if a prooperty
        /// is a force-drawn one, it may be required).
        /// Typically used to store a System.Type, but it might become an object.
        /// </summary>
        public object Owner { get { return m_owner; } set { m_owner = value; } }
    }
}
