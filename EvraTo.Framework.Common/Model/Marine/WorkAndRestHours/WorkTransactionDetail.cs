/*
 * Data contract with no members, used as the element type of the drill-hour transaction lists.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class WorkTransactionDetail
    {
    }
}
