/*
 * Empty data contract with no members, so it serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Utilities.Json
{
    [DataContract]
    public class ProcSsftpPrlGetPendingBankFileForNonApsProjectionRow
    {
    }
}
