using System;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Describes a NuGetPackage property and its value.
    /// </summary>
    [Serializable]
    public struct NuGetPackagePropertyInfo : IEquatable<NuGetPackagePropertyInfo>
    {
        private string name;
        private Type type;
        private object value;

        /// <summary>
        /// Initializes a new structure instance.
        /// </summary>
        /// <param name="propertyName">Name of property.</param>
        /// <param name="propertyType">Type of property value.</param>
        /// <param name="propertyValue">Value of property.</param>
        public NuGetPackagePropertyInfo(string propertyName, Type propertyType, object propertyValue)
        {
            this.name = propertyName;
            this.type = propertyType;
            this.value = propertyValue;
        }
        /// <summary>
        /// Initializes a new structure instance. The type is inferred from the property value.
        /// </summary>
        /// <param name="propertyName">Name of property.</param>
        /// <param name="propertyValue">Value of property.</param>
        public NuGetPackagePropertyInfo(string propertyName, object propertyValue)
        {
            // This overload infers the type from the value, so it needs a non-null value; pass the
            // type explicitly when storing null.
            if (propertyValue == null)
                throw new ArgumentNullException("propertyValue");

            this.name = propertyName;
            this.type = propertyValue.GetType();
            this.value = propertyValue;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string PropertyName { get { return this.name; } }
        /// <summary>
        /// Gets the type of the property value.
        /// </summary>
        public Type PropertyType { get { return this.type; } }
        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public object PropertyValue { get { return this.value; } }

        public bool Equals(NuGetPackagePropertyInfo other)
        {
            // Equality and hashing use only the name, and compare it case-sensitively, while the
            // package dictionary matches names ignoring case.
            return this.name == other.name;
        }
        public override bool Equals(object obj)
        {
            return obj is NuGetPackagePropertyInfo && this.Equals((NuGetPackagePropertyInfo)obj);
        }
        public override int GetHashCode()
        {
            return (this.name ?? string.Empty).GetHashCode();
        }
        public override string ToString()
        {
            return string.Format("{0}={1}", this.name, this.value);
        }
    }
}
