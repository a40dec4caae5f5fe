/*
 * Holds one group's identifier, description and record count. FieldValue is not a data member; it
 * only feeds Description through SetDescription.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class GroupedItemSummary
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int NumberOfRecords { get; set; }

        public object FieldValue { get; set; }

        /// <summary>
        /// A null FieldValue leaves any existing Description unchanged.
        /// </summary>
        public void SetDescription()
        {
            if (this.FieldValue != null)
            {
                Description = FieldValue.ToString();
            }
        }
    }
}
