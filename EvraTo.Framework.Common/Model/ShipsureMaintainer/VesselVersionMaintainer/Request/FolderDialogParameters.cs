using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request
{
    [DataContract]
    public class FolderDialogParameters
    {
    }
}
