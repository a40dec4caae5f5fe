using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Operation
{
    [DataContract]
    public class BankStatementDetailedDescription
    {
    }
}
