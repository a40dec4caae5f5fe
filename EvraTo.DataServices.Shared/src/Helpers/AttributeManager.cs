/*
 * Tracks a set of flags as one long bitmask, where each member of enum T maps by its integer value
 * to a position in a list of TableAttribute definitions whose BitValue supplies the bit. Adding
 * ORs that bit in, removing clears it and queries test it, so the enum's underlying values must
 * run from 0 to Count-1 in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Helpers
{
    public class AttributeManager<T>
    {
        private IList<TableAttribute> _attributes;
        private long _currentAttributeValue;

        /// <summary>
        /// Rejects a null or empty list and one whose length differs from the number of enum names,
        /// so every member has a definition to index.
        /// </summary>
        public AttributeManager(IList<TableAttribute> attributeDefinitions)
        {
            if (attributeDefinitions == null || !attributeDefinitions.Any()) { throw new ArgumentException("Empty list is invalid", "attributeDefinitions"); }
            if (Enum.GetNames(typeof(T)).Length !=  attributeDefinitions.Count) { throw new ArgumentException("Number of items in enum does not match number of attributes"); }
            _attributes = attributeDefinitions;
        }
     
        public AttributeManager(IList<TableAttribute> attributeDefinitions, T defaultAttributeValue) : this(attributeDefinitions)
        {
            AddAttribute(defaultAttributeValue);
        }

        /// <summary>
        /// Takes an existing bitmask as is, without checking it against the defined bit values.
        /// </summary>
        public AttributeManager(IList<TableAttribute> attributeDefinitions, long currentAttributeValue) : this(attributeDefinitions)
        {
            _currentAttributeValue = currentAttributeValue;
        }

        public long CurrentAttributeValue
        {
            get { return _currentAttributeValue; }
        }

        public long this[T attributeGenericEnum]
        {
            get
            {
                var type = typeof(T);
                if (type.IsEnum)
                {
                    // Example: a member with value 2 reads _attributes[2].BitValue; a value at or
                    // beyond the list's count throws from the list indexer.
                    return _attributes[Convert.ToInt32(attributeGenericEnum)].BitValue;
                }
                return -1;
            }
        }

        public void AddAttribute(T enumValue)
        {
            _currentAttributeValue = _currentAttributeValue | this[enumValue];
        }

        public bool AttributeExists(T enumValue)
        {
            return (_currentAttributeValue & this[enumValue]) > 0;
        }

        public void RemoveAttribute(T enumValue)
        {
            long p = this[enumValue];
                // OR then XOR clears p's bits whether or not they were set: current 5 (101) with p
                // 4 gives 101 | 100 = 101, then ^ 100 = 001.
                _currentAttributeValue = (_currentAttributeValue | p) ^ p;

        }

        public long GetAttributeValue(params T[] attributeEnums)
        {
            long attributeValue = 0;
            if (attributeEnums != null)
            {
                for (int i = 0; i < attributeEnums.Length; i++)
                {
                    attributeValue |= this[attributeEnums[i]];
                }
            }
            return attributeValue;
        }


        public List<T> GetSelectedAttributeEnums()
        {
            // Enum.GetValues returns members in ascending order of value, so the result comes back
            // in that order.
            Array values = Enum.GetValues(typeof(T));
            var valuesEnum = values.GetEnumerator();
            var valuesList = new List<T>();
            while (valuesEnum.MoveNext())
            {
                var s = (T)valuesEnum.Current;
                if(AttributeExists(s))
                {
                    valuesList.Add(s);
                }
            }
            return valuesList;
        }
    }
}
