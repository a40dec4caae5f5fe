/*
 * Attachment handler for company maintainer documents. It turns picked file paths into upload
 * items that share context taken from navigation parameters. Initialise reads the dictionary
 * entries into fields, and OnItemCreation passes those fields to every item it creates. Initialise
 * must therefore run first, or the items get null ids and a false edit flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public class CompanyMaintainerAttachmentData : BaseAttachmentViewModel
    {
        #region Properties
        private Action _closeAction;
        private Action<string> _refreshTitleList;

        private string _vettingTitleId;
        private bool _isForEdit;
        private string _companyId;
        private EditDocumentRequest _editRequest;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        #endregion

        /// <summary>
        /// Accepts only a string-keyed dictionary; any other parameter leaves every field
        /// unchanged. The ids use direct casts, so a value of another type throws. The callback and
        /// detail list use "as", so a wrong type becomes null.
        /// </summary>
        public override void Initialise(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                _vettingTitleId = parameters.ContainsKey("VettingTitleId")
                    ? (string)parameters["VettingTitleId"]
                    : null;
                _companyId = parameters.ContainsKey("CompanyId") ? (string)parameters["CompanyId"] : null;

                if (parameters.ContainsKey("RefreshList"))
                {
                    _refreshTitleList = parameters["RefreshList"] as Action<string>;
                }

                if (parameters.ContainsKey("IsForEditDocument"))
                {
                    _isForEdit = (bool)parameters["IsForEditDocument"];
                }

                if (parameters.ContainsKey("GetFileEntityExtensionDetails"))
                {
                    _cloudEntityExtensionDetails = parameters["GetFileEntityExtensionDetails"] as List<CloudEntityExtensionDetail>;
                }
            }
        }

        /// <summary>
        /// Creates one attachment entity per file path, all sharing the stored title id, company
        /// id, refresh callback, edit flag and extension details. Validation rules are added to
        /// each item before the collection is returned.
        /// </summary>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            var items = new SpecialisedObservableCollection<CompanyMaintainerAttachmentEntity>(NavigationContext,
                files.Select(x => new CompanyMaintainerAttachmentEntity(_vettingTitleId, _companyId, NavigationContext,
                    x, _refreshTitleList, _isForEdit, null, null, _cloudEntityExtensionDetails)));
            // ToList copies the references into a list, so the rules are added to the same
            // entities the returned collection holds.
            items.ToList().ForEach(x => { x.AddValidationRules(); });

            return items;
        }
    }
}
