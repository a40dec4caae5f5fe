/*
 * Identifies one document to download by its DmfId, DmcId and EttId, and carries the file name and
 * type that go with it.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class DocumentDownloaderDetail
    {
        public string DmfId { get; set; }

        public string DmcId { get; set; }

        public string EttId { get; set; }

        public string FileName { get; set; }

        public string FileType { get; set; }
    }
}
