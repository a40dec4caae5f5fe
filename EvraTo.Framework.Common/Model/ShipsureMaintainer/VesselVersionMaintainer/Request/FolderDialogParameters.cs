using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request
{
    [DataContract]
    public class FolderDialogParameters
    {
        /// <summary>
        /// Gets or sets the folder the dialog starts in and, once chosen, the chosen folder.
        /// </summary>
        [DataMember]
        public string FolderName { get; set; }
    }
}
