/*
 * Carries one nullable integer, AvRating, which stays null when no value is set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SupplierAssessmentDetails
    {
        [DataMember]
        public int? AvRating { get; set; }
    }
}
