using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Common
{
    [DataContract]
    public class Execute
    {
    }
}
