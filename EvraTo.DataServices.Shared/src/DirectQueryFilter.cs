using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Data.Enumerations;

namespace EvraTo.DataServices.Shared
{
    /// <summary>
    /// The conditions a direct query must meet, all of them together.
    /// </summary>
    [DataContract]
    public class DirectQueryFilter
    {
        [DataMember]
        public List<DirectQueryPredicate> Predicates { get; set; } = new List<DirectQueryPredicate>();

        /// <summary>
        /// Adds the condition that <paramref name="field"/> compares with <paramref name="value"/> as
        /// <paramref name="comparison"/> says.
        /// </summary>
        public void AddPredicate<T>(Enum field, Operator comparison, T value)
        {
            Predicates.Add(new DirectQueryPredicate { Field = field.ToString(), Operator = comparison, Value = value });
        }
    }
}
