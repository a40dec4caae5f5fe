/*
 * Serializable set of values handed to a work order linking popup: its title and save button text,
 * component, parent and vessel details, a work order status id, and two flags for multi-select and
 * the Moc mode.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class LinkWorkOrderNavigationParameter
    {
        [DataMember]
        public string PopupTitle { get; set; }
        [DataMember]
        public string SaveButtonContent { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// Both flags are plain bools, so an unset parameter arrives with multi-select off.
        /// </summary>
        [DataMember]
        public bool IsMultiSelect { get; set; }
        [DataMember]
        public bool IsPostoneWokOrderViaMoc { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
    }
}
