using System;

namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Maps a view-model property to a field of the stored record, with the field's traits.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MapPropertyToAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets whether the property is mapped.
        /// </summary>
        public bool MapTo { get; set; }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the field.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets whether the field takes a null.
        /// </summary>
        public bool Nullable { get; set; }

        /// <summary>
        /// Gets or sets whether a null value is saved.
        /// </summary>
        public bool SaveNull { get; set; }

        /// <summary>
        /// Gets or sets whether the field is read when the record is fetched.
        /// </summary>
        public bool IsFetch { get; set; }

        /// <summary>
        /// Gets or sets whether the field can be altered.
        /// </summary>
        public bool IsAlterField { get; set; }

        /// <summary>
        /// Gets or sets whether the field is shown when browsing.
        /// </summary>
        public bool IsBrowse { get; set; }

        /// <summary>
        /// Gets or sets whether the field is filled from a look-up.
        /// </summary>
        public bool IsLookUp { get; set; }

        /// <summary>
        /// Gets or sets whether the field is the primary key.
        /// </summary>
        public bool IsPrimaryKey { get; set; }

        /// <summary>
        /// Gets or sets whether the field is part of the primary key.
        /// </summary>
        public bool IsPK { get; set; }

        /// <summary>
        /// Gets or sets whether the field holds the time of the last update.
        /// </summary>
        public bool IsUpdateDateTime { get; set; }

        /// <summary>
        /// Gets or sets whether the field is only read by queries.
        /// </summary>
        public bool QueryOnly { get; set; }

        /// <summary>
        /// Gets or sets the maximum length of the value.
        /// </summary>
        public int MaxLength { get; set; }
    }
}
