/*
 * Configures a document preview with the starting files, optional limits on file count and sizes,
 * and the callbacks to run on cancel or on save.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class DocumentPreviewRequest
    {
        public bool? CanAddNewFiles { get; set; }

        public List<string> Files { get; set; }

        public int? MaxUploadFileCountAllowed { get; set; }

        public long? MaxSingleFileSizeAllowed { get; set; }

        public long? MaxTotalFileSizeAllowed { get; set; }

        public Action CloseOnCancelAction { get; set; }

        public Action<List<string>> CloseOnSaveAction { get; set; }
    }
}
