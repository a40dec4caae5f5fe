using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselENVMAN
{
    [DataContract]
    public class MapMouseRoutedEventArgs
    {
        [DataMember]
        public string Location { get; set; }
    }
}
