/*
 * Declares a data contract type with no members, so it serializes with no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TORVALIXScannedDocDetails
    {
    }
}
