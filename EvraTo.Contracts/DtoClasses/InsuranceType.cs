/*
 * Carries an insurance type description; only Description is serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InsuranceType
    {
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// This property is static and unmarked, so every instance shares it and it is never
        /// serialized.
        /// </summary>
        public static string MachineryDamage { get; set; }
    }
}
