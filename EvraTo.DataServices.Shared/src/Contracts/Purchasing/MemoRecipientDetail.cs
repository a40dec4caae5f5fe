using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to identify Purchasing Memo recipient detail.
    /// </summary>
    [DataContract]
    public class MemoRecipientDetail
    {
        /// <summary>
        /// Gets or sets the recipient type
        /// </summary>
        [DataMember]
        public RecipientType TypeOfRecipient { get; set; }

        /// <summary>
        /// Gets or sets the recipient first name
        /// </summary>
        [DataMember]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the recipient last name
        /// </summary>
        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the recipient preffered mode of communication
        /// </summary>
        [DataMember]
        public string PreferredModeOfCommunication { get; set; }

        /// <summary>
        /// Gets or sets the recipient address e.g. (Email Address, Postal Address)
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the Identifier(Supplier Id, Vessel Id, User Id, Repair Id or User Id).
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the user's Id
        /// </summary>
        [DataMember]
        public string UserIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the company's Id 
        /// </summary> 
        [DataMember]
        public string CompanyIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the recipeint email address
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the recipient's fax details.
        /// </summary>
        [DataMember]
        public string Fax { get; set; }
    }
}
