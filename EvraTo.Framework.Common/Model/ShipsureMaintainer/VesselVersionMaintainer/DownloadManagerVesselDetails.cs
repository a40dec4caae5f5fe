/*
 * Declares no data members, so an instance serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer
{
    [DataContract]
    public class DownloadManagerVesselDetails
    {
    }
}
