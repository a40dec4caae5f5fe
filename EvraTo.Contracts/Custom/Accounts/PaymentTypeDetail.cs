/*
 * Declares a data contract with no members, so an instance serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PaymentTypeDetail
    {
    }
}
