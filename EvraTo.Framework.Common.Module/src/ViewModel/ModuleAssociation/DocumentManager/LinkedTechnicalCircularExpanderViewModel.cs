/*
 * Shows linked documents inside a collapsible section whose title carries the count of documents
 * not flagged deleted. The constructor builds one LinkedGuidanceDocumentCollectionViewModel from
 * the request and hands it OnRefreshComplete, so each load, pick or unlink in that list recomputes
 * the header. Refresh forwards to the list's load, and Cleanup tears the list down before
 * releasing the request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager
{
    public class LinkedTechnicalCircularExpanderViewModel : ModuleAssociationExpanderViewModel
    {        
        #region Public Properties
        public LinkedGuidanceDocumentCollectionViewModel Documents
        {
            get
            {
                return _documents;
            }
            set
            {
                Set(() => Documents, ref _documents, value);
            }
        }
        #endregion        

        #region Private Properties
        private LinkGuidanceDocumentManagerParameter _request;
        private LinkedGuidanceDocumentCollectionViewModel _documents;
        #endregion

        #region Constructor
        public LinkedTechnicalCircularExpanderViewModel(INavigationContext context, LinkGuidanceDocumentManagerParameter request)
            : base(context, "Documents")
        {
            _request = request;

            if (_request != null)
            {
                // Without a request, the base class keeps its own default for the unlink button.
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }

            SetInfoIconText();
            InitialiseDocuments();
        }

        private void InitialiseDocuments()
        {
            if (_documents == null)
            {
                // Assigns the field directly and skips Set, so no property change is raised; the
                // list is built even when the request is null.
                _documents = new LinkedGuidanceDocumentCollectionViewModel(NavigationContext, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }
        #endregion

        #region Public Methods

        public async Task Refresh()
        {
            if (_documents != null)
            {
                await Documents.GetLinkedTechnicalCirculars();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Example: three rows with one flagged deleted give a title of 2; a null list gives 0.
            int totalCount = Documents!=null?Documents.Count(x=>!x.IsDeleted):0;

            SetTitle(totalCount);

            HideExpander();

            ShowExpander();
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_documents != null)
            {
                // The list's own Cleanup runs first, so its pending load is cancelled and its
                // callback into this header is cleared.
                _documents.Cleanup();
                _documents = null;
            }

            if (_request != null)
            {
                _request = null;
            }
        }

        #endregion

        /// <summary>
        /// Called by the list after each load or unlink, so the header count follows the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            SetExpanderHeaderDetails();
        }
    }
}
