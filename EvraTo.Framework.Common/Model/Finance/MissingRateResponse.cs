/*
 * Contract with no data members, so instances carry no values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MissingRateResponse
    {
    }
}
