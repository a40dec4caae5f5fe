/*
 * Enumerates three vessel status content kinds, numbered 0 to 2.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus
{
    internal enum VesselStatusContentType
    {
        Map = 0,
        Timeline = 1,
        /// <summary>
        /// With no explicit value, List takes 2, following Timeline.
        /// </summary>
        List
    }
}
