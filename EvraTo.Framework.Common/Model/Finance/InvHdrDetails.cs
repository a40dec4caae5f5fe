/*
 * Invoice header holding a list of InvDetail lines and a journal type description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvHdrDetails
    {
        /// <summary>
        /// The list type is fully qualified, so the file needs no using for it.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.InvDetail> Details { get; set; }
        [DataMember]
        public string JrnTypeDes { get; set; }
    }
}
