/*
 * Holds the editor's company and certificate context and turns the chosen files into new document
 * items with validation rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
   public partial class CommonDocumentDataViewModel : BaseAttachmentViewModel
    {
        private Action _refresh;
        private string _certificateId;
        private string _companyId;

        /// <summary>
        /// The parameter carries the company and certificate ids; after a save the owner's
        /// after-save action runs and the refresh callback reloads the documents.
        /// </summary>
        public CommonDocumentDataViewModel(INavigationContext navigationContext, object parameter, List<string> files, Action closeAfterSaveAction, Action refresh)
            : base(navigationContext, null, closeAfterSaveAction, files, parameter)
        {
            // The callback given here is replaced in Initialise whenever that method receives a
            // dictionary.
            _refresh = refresh;
        }

        public override void Initialise(object parameter)
        {
            if (parameter is Dictionary<string,object> data)
            {

                // A missing key yields null, while a present value that is not a string makes the
                // cast throw. A dictionary without an Action key also sets the refresh callback to
                // null.
                _certificateId = data.ContainsKey("CceId") ? (string)data["CceId"] : null;
                this._companyId = data.ContainsKey("CompanyId") ? (string)data["CompanyId"] : null;
                _refresh = data.ContainsKey("Action") ? data["Action"] as Action : null;
            }
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Items use the company id and refresh callback held at the time of the call, so
            // Initialise must already have run for those values to be set.
            var result = new SpecialisedObservableCollection<CommonDocumentViewModel>(this.NavigationContext, files.Select(x => new CommonDocumentViewModel(NavigationContext, x, this._companyId, _refresh)));

            result.ToList().ForEach((x) =>
            {
                // The rules are added before the items are handed back, so each item validates
                // from the start.
                x.AddValidationRules();
                x.SetStartMarkDirty();
            });
            return result;
        }

    }
}
