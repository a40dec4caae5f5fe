/*
 * Wraps a linked guidance document row and splits its comma-separated category description into a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.DocumentMaintainer
{
    public partial class DocManLinkedGuidanceDocDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<DocManLinkedGuidanceDocDetailResponse>
    {
        #region Private Fields        
        private List<string> _categoryModuleList;
        #endregion

        #region Private Method        

        private void SetCategoryModuleList()
        {
            // "A,,B " gives ["A","B"]; a null or blank description leaves CategoryModuleList at
            // its previous value.
            if (!string.IsNullOrWhiteSpace(this.CategoryDescription))
            {
                this.CategoryModuleList=this.CategoryDescription.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            }
        }
        #endregion
    }
}
