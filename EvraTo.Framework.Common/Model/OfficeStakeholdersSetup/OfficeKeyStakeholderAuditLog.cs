/*
 * Empty data contract: it declares no members, so no data members are serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OfficeStakeholdersSetup
{
    [DataContract]
    public class OfficeKeyStakeholderAuditLog
    {
    }
}
