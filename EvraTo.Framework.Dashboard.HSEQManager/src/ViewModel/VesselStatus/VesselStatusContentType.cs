/*
 * An internal choice between map content, 0, and timeline content, 1, for vessel status.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus
{
    enum VesselStatusContentType
    {
        Map = 0,
        Timeline
    }
}
