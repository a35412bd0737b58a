/*
 * Attaches three strings to one property (at most one per property, not inherited by overrides);
 * the strings are fixed at construction and exposed only through read-only getters.
 */
using System;

namespace SolbeRia.Utilities.Settings
{
    /// <summary>
    /// Use this attribute to declare UI customization options exposed
    /// by the settings classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class SettingsCustomizationAttribute : Attribute
    {
        private string _nameResourceString = string.Empty;
        private string _categoryResourceString = string.Empty;
        private string _descriptionResourceString = string.Empty;

        /// <summary>
        /// The argument order is name, description, category, which differs from the field and
        /// getter order. Passing null stores null, replacing the empty-string defaults.
        /// </summary>
        public SettingsCustomizationAttribute(string nameResource, string descriptionResource, string categoryResource)
        {
            _nameResourceString = nameResource;
            _descriptionResourceString = descriptionResource;
            _categoryResourceString = categoryResource;
        }

        public string NameResourceString { get { return this._nameResourceString; } }
        public string CategoryResourceString { get { return this._categoryResourceString; } }
        public string DescriptionResourceString { get { return this._descriptionResourceString; } }
    }
}
