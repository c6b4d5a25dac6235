// Stand-in for the mapper Nolics.ORMapper.Base: the attributes that map a class to a table.
using System;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// Maps a class to the table named by <see cref="TableName"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NObjectAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the name of the table.
        /// </summary>
        public string TableName { get; set; }
    }

    /// <summary>
    /// Marks a mapped class whose table the provider creates and upgrades.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataSourceAttribute : Attribute
    {
    }

    /// <summary>
    /// The kinds of control a property can have.
    /// </summary>
    public enum NControlPropertyTypes
    {
        /// <summary>
        /// The property is required: the Required properties, in <see cref="NControlPropertyAttribute.Ordinal"/> order, make up the primary key.
        /// </summary>
        Required = 1
    }

    /// <summary>
    /// Sets the control of a mapped property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NControlPropertyAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        public NControlPropertyAttribute(NControlPropertyTypes types)
        {
            this.Types = types;
        }

        /// <summary>
        /// Gets the kinds of control.
        /// </summary>
        public NControlPropertyTypes Types { get; private set; }

        /// <summary>
        /// Gets or sets the place of the property in the primary key.
        /// </summary>
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// Maps a property to the column of its name; the derived class tells the column's type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ValueAttribute : Attribute
    {
        /// <summary>
        /// Gets the SQL type of the column.
        /// </summary>
        internal abstract string SqlType { get; }

        /// <summary>
        /// Converts a stored value to <typeparamref name="T"/>; null and DBNull give its default.
        /// </summary>
        internal static T FromDS<T>(object value)
        {
            return value == null || value is DBNull ? default(T) : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A string column.
    /// </summary>
    public class StringValueAttribute : ValueAttribute
    {
        /// <summary>
        /// Gets or sets the longest value; 0 for no limit.
        /// </summary>
        public int Length { get; set; }

        internal override string SqlType
        {
            get { return this.Length > 0 ? "NVARCHAR(" + this.Length + ")" : "TEXT"; }
        }
    }

    /// <summary>
    /// A Guid column.
    /// </summary>
    public class GuidValueAttribute : ValueAttribute
    {
        /// <summary>
        /// Gets or sets whether the class makes a new Guid for an empty value.
        /// </summary>
        public bool AutoGenGUID { get; set; }

        internal override string SqlType
        {
            get { return "GUID"; }
        }

        /// <summary>
        /// Converts a stored value to a Guid; null and DBNull give an empty Guid.
        /// </summary>
        public static Guid ValueFromDS(object value)
        {
            if (value == null || value is DBNull)
                return Guid.Empty;
            if (value is byte[])
                return new Guid((byte[])value);
            return value is Guid ? (Guid)value : new Guid(value.ToString());
        }

        /// <summary>
        /// Converts a Guid to the value stored.
        /// </summary>
        public static object ValueToDS(Guid value)
        {
            return value;
        }
    }

    /// <summary>
    /// A date and time column.
    /// </summary>
    public class DateValueAttribute : ValueAttribute
    {
        internal override string SqlType
        {
            get { return "DATETIME"; }
        }

        /// <summary>
        /// Converts a stored value to a DateTime; null and DBNull give DateTime.MinValue.
        /// </summary>
        public static DateTime ValueFromDS(object value)
        {
            return FromDS<DateTime>(value);
        }

        /// <summary>
        /// Converts a DateTime to the value stored.
        /// </summary>
        public static object ValueToDS(DateTime value)
        {
            return value;
        }
    }

    /// <summary>
    /// An integer column.
    /// </summary>
    public class IntegerValueAttribute : ValueAttribute
    {
        internal override string SqlType
        {
            get { return "INTEGER"; }
        }

        /// <summary>
        /// Converts a stored value to an int; null and DBNull give 0.
        /// </summary>
        public static int ValueFromDS(object value)
        {
            return FromDS<int>(value);
        }

        /// <summary>
        /// Converts an int to the value stored.
        /// </summary>
        public static object ValueToDS(int value)
        {
            return value;
        }
    }

    /// <summary>
    /// A decimal column of <see cref="Precision"/> digits, <see cref="Scale"/> of them after the point.
    /// </summary>
    public class DecimalValueAttribute : ValueAttribute
    {
        /// <summary>
        /// Gets or sets the digits after the point.
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// Gets or sets the number of digits.
        /// </summary>
        public int Precision { get; set; }

        internal override string SqlType
        {
            get { return "DECIMAL(" + this.Precision + "," + this.Scale + ")"; }
        }

        /// <summary>
        /// Converts a stored value to a decimal; null and DBNull give 0.
        /// </summary>
        public static decimal ValueFromDS(object value)
        {
            return FromDS<decimal>(value);
        }

        /// <summary>
        /// Converts a decimal to the value stored.
        /// </summary>
        public static object ValueToDS(decimal value)
        {
            return value;
        }
    }
}
