/*
 * Holds one flag, isDisableBankAddEdit, whose lower-case first letter is part of its wire name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyTypeDetails
    {
        [DataMember]
        public bool isDisableBankAddEdit { get; set; }
    }
}
