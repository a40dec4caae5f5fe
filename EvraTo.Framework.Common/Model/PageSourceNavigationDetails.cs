/*
 * Names a module and a view to navigate to, with a parameter. Because Param is typed object, its
 * runtime type must be known to the serializer.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PageSourceNavigationDetails
    {
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public object Param { get; set; }
    }
}
