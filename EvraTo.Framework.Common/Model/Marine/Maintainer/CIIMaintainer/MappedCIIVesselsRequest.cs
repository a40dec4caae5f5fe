using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class MappedCIIVesselsRequest
    {
    }
}
