/*
 * Bundles a general ledger memo to save with email parameters, an entity or vessel name, and the
 * id of the memo it replies to.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveGeneralLedgerMemoRequest
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public string EntityOrVesselName { get; set; }
        /// <summary>
        /// The memo type is named by its full namespace rather than through a using directive.
        /// </summary>
        [DataMember]
        public EvraTo.Contracts.DtoClasses.GeneralLedgerMemoMain MemoToSave { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
    }
}
