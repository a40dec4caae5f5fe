using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache
{   
    /// <summary>
    /// Provides cached accessors for enum metadata marked with <see cref="EnumValueDataAttribute"/>.
    /// </summary>
    /// <typeparam name="TEnum">The enum type to query metadata from.</typeparam>
    internal partial class EnumMetadataCache<TEnum> where TEnum : struct, IConvertible
    {
        /// <summary>
        /// Matches whole optional-minus digit strings such as "-12" or "40", not "4.0" or " 4".
        /// </summary>
        private static readonly Regex IntRegex = new Regex(@"^-?\d+$", RegexOptions.Compiled);
 
        private static readonly Lazy<EnumMetadataCache<TEnum>> _instance = new Lazy<EnumMetadataCache<TEnum>>(() => new EnumMetadataCache<TEnum>());        
        private readonly ConcurrentDictionary<TEnum, string> _keyCache;        
        private readonly ConcurrentDictionary<TEnum, string> _descriptionCache;    
        private readonly Lazy<ConcurrentDictionary<TEnum, int>> _lazyIntKeyCache;

        /// <summary>
        /// Initializes the metadata cache for the specified enum type.
        /// </summary>
        private EnumMetadataCache()
        {
            _keyCache = new ConcurrentDictionary<TEnum, string>();
            _descriptionCache = new ConcurrentDictionary<TEnum, string>();
      
            Type enumType = typeof(TEnum);
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

            // Cache all enum values and their metadata
            foreach (var field in fields)
            {
                // Check if the field has the EnumValueDataAttribute
                object[] attributes = field.GetCustomAttributes(typeof(EnumValueDataAttribute), false);
                if (attributes.Length > 0)
                {
                    var attr = attributes[0] as EnumValueDataAttribute;                   
                    // Going through ToInt32 means enums with values outside int range throw here.
                    TEnum e = (TEnum)Enum.ToObject(enumType, ((IConvertible)field.GetValue(null)).ToInt32(null));

                    // Store the key value and description in the cache
                    _keyCache[e] = attr.KeyValue;
                    // Values without the attribute have no entry, so their key and description
                    // lookups miss.
                    _descriptionCache[e] = attr.Name;
                }
            }

            // Ensure the int cache is built when accessed
            _lazyIntKeyCache = new Lazy<ConcurrentDictionary<TEnum, int>>(BuildIntKeyCache);
        }

        /// <summary>
        /// The one cache for this enum type, built on first use.
        /// </summary>
        public static EnumMetadataCache<TEnum> Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Looks up the cached key value of an enum value.
        /// </summary>
        public bool TryGetKey(TEnum enumVal, out string key)
        {
            return _keyCache.TryGetValue(enumVal, out key);
        }

        /// <summary>
        /// Looks up the cached description of an enum value.
        /// </summary>
        public bool TryGetDescription(TEnum enumVal, out string description)
        {
            return _descriptionCache.TryGetValue(enumVal, out description);
        }

        /// <summary>
        /// Builds a cache of int key values for the enum type if all keys are numeric.
        /// </summary>
        /// <returns>A ConcurrentDictionary mapping enum values to int keys.</returns>
        private ConcurrentDictionary<TEnum, int> BuildIntKeyCache()
        {
            // All-or-nothing: one non-numeric key leaves the int cache empty for the whole enum.
            // An empty enum passes this check and also gives an empty cache.
            if (_keyCache.Values.Any(key => !IntRegex.IsMatch(key)))
            {
                return new ConcurrentDictionary<TEnum, int>();
            }

            var intCache = new ConcurrentDictionary<TEnum, int>();
            foreach (var kvp in _keyCache)
            {
                // Digit strings past the int range match the pattern but fail to parse and are
                // left out.
                if (int.TryParse(kvp.Value, out int intKey))
                {
                    intCache[kvp.Key] = intKey;
                }
            }
            return intCache;
        }


        /// <summary>
        /// Retrieves the cached integer key for an enum value.
        /// </summary>
        /// <param name="enumVal">The enum value.</param>
        /// <returns>The integer key if available and all keys are numeric; otherwise, 0.</returns>
        public int GetCachedIntKey(TEnum enumVal)
        {
            var intKeyCache = _lazyIntKeyCache.Value;
            if (intKeyCache == null || intKeyCache.Count == 0)
            {
                // Zero is returned both for missing keys and for enums with any non-numeric key,
                // so a real key of 0 cannot be told apart.
                return 0;
            }
            return intKeyCache.TryGetValue(enumVal, out var intKey) ? intKey : 0;
        }       
    }

    /// <summary>
    /// Extension methods for accessing cached enum metadata.
    /// </summary>
    public static class EnumMetadataExtensions
    {
        /// <summary>
        /// Ensures that the specified type is an enum type.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if TEnum is not an enum type.</exception>
        private static void ThrowIfNotEnum<TEnum>() where TEnum : struct, IConvertible
        {
            // The generic constraint also admits non-enum structs such as int, so the check runs
            // at call time.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enum type.");
            }
        }

        /// <summary>
        /// Retrieves the cached key value for the specified enum value.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="enumVal">The enum value.</param>
        /// <returns>The key value if available; otherwise, null.</returns>
        public static string GetCachedKey<TEnum>(this TEnum enumVal) where TEnum : struct, IConvertible
        {
            ThrowIfNotEnum<TEnum>(); // Throw an exception if TEnum is not an enum
            return EnumMetadataCache<TEnum>.Instance.TryGetKey(enumVal, out var key) ? key : null;
        }

        /// <summary>
        /// Retrieves the cached description for the specified enum value.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="enumVal">The enum value.</param>
        /// <returns>The description if available; otherwise, null.</returns>
        public static string GetCachedDescription<TEnum>(this TEnum enumVal) where TEnum : struct, IConvertible
        {
            ThrowIfNotEnum<TEnum>(); // Throw an exception if TEnum is not an enum
            return EnumMetadataCache<TEnum>.Instance.TryGetDescription(enumVal, out var description) ? description : null;
        }

        /// <summary>
        /// Retrieves the cached key value for the specified enum value as an integer.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="enumVal">The enum value.</param>
        /// <returns>The integer key value if the key is numeric; otherwise, 0.</returns>
        public static int GetCachedKeyInt<TEnum>(this TEnum enumVal) where TEnum : struct, IConvertible
        {
            ThrowIfNotEnum<TEnum>(); // Throw an exception if TEnum is not an enum
            return EnumMetadataCache<TEnum>.Instance.GetCachedIntKey(enumVal);
        }       
    }
}
