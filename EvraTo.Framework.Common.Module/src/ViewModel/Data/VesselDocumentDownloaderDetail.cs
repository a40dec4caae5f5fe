/*
 * Identifies a vessel document by DmfId, DmcId and EttId only, without the file name and type that
 * DocumentDownloaderDetail carries.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VesselDocumentDownloaderDetail
    {
        public string DmfId { get; set; }

        public string DmcId { get; set; }
        
        public string EttId { get; set; }
    }
}
