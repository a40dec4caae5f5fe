using System;
using System.ComponentModel;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Display name given by a resource key: the key written out in words ("CahId" gives "Cah Id").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string resourceKey)
            : base(Translator.ToWords(resourceKey))
        {
            ResourceKey = resourceKey;
        }

        /// <summary>
        /// The key the name was made from.
        /// </summary>
        public string ResourceKey { get; }
    }
}
