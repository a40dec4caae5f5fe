/*
 * Loads the document details for one attachment context and fills the collection with
 * ActionDocument items. Refresh builds a request from the stored AttachmentParameters and fetches
 * the documents from the marine document API. It then drops documents whose DctId is listed in
 * ExcludeDctId, wraps the rest and selects the first.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Attachments
{
    public class ActionDocumentCollectionViewModel : BaseEntityCollection<ActionDocument>
    {
        #region Members

        /// <summary>
        /// Set by the main constructor; the design-time constructor leaves it null, which makes
        /// Refresh do nothing.
        /// </summary>
        private AttachmentParameters _parameters;
        #endregion

        public ActionDocumentCollectionViewModel(INavigationContext context, AttachmentParameters parameters)
            : base(context)
        {
            _parameters = parameters;
        }

        public ActionDocumentCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Runs only when there are parameters and either a non-blank SourceId or at least one
        /// DocumentSourceIds entry; otherwise no request is made.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            if (_parameters != null && (string.IsNullOrWhiteSpace(_parameters.SourceId) == false || (_parameters.DocumentSourceIds != null && _parameters.DocumentSourceIds.Any() == true)))
            {
                AddIsBusy();
                List<DocumentDetail> documents = null;
                DocumentDetailRequest request = new DocumentDetailRequest
                {
                    SourceId = _parameters.SourceId,
                    SsmId = _parameters.DocumentSubModule.GetKeyValue(),
                    DctId = _parameters.DctId,
                    IsVeselView = IsVesselView,
                    DctIds = _parameters.DctIds,
                    DocumentSourceIds = _parameters.DocumentSourceIds
                };

                // A cancelled fetch leaves documents null, so nothing is added. The finally clears
                // the busy flag on every path, and exceptions other than cancellation still
                // propagate.
                try
                {
                    documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (documents != null && documents.Any())
                {
                    // Example: with ExcludeDctId {"X"} and documents whose DctId values are X, Y
                    // and Z, only the Y and Z items are added.
                    if (_parameters.ExcludeDctId != null && _parameters.ExcludeDctId.Any())
                    {
                        this.AddRange(documents
                                .Where(x => ! _parameters.ExcludeDctId.Contains(x.DctId))
                                .Select(x => new ActionDocument(x, NavigationContext, _parameters, ID, false)).ToList());
                    }
                    else
                    {
                        this.AddRange(documents.Select(x => new ActionDocument(x, NavigationContext, _parameters, ID, false)).ToList());
                    }

                    // Reached only when documents came back, so an empty or cancelled result
                    // leaves SelectedItem as it was.
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }
    }
}
