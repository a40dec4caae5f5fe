/*
 * Declares a data contract with no members, which VesDatabaseMaintainerDetailsResponse nests as
 * ClientDetails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class VesDbCompanyDetailsResponse
    {
    }
}
