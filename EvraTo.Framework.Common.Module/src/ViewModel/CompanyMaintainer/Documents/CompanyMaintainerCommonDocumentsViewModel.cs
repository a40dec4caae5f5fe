/*
 * Shows a company's common documents in a tab. Refresh rebuilds the document collection for each
 * company it is given and passes the read-only flag down to it. While alive, the view model
 * listens on the default messenger for certificate document changes and forwards each one as a
 * company-level refresh notice. Cleanup unregisters that listener and cleans up the collection.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model.VUtilities;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerCommonDocumentsViewModel : TabItemViewModel<CompanyDocumentParameter>
    {
        /// <summary>
        /// Listens for document changes so the enclosing company maintainer can be told to refresh.
        /// The registration is released in Cleanup.
        /// </summary>
        public CompanyMaintainerCommonDocumentsViewModel(INavigationContext context) : base(context, "VERSION 1", false)
        {
            Messenger.Default.Register<EntityChangedMessage<CompanyCertificateDocumentDetail>>(this, DocumentListChanged);
        }

        public CompanyMaintainerCommonDocumentsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                Refresh("randomString");
            }
        }


        /// <summary>
        /// Sends the token "RefreshCompanyMaintainer", tagged with this navigation context's ID so
        /// only the matching screen reacts.
        /// </summary>
        private void DocumentListChanged(EntityChangedMessage<CompanyCertificateDocumentDetail> document)
        {
            // The message carries the company last stored by Refresh, which stays null until a
            // non-null parameter has been passed.
            Messenger.Default.Send(new EntityChangedMessage<string>(_companyId, ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty), "RefreshCompanyMaintainer");
        }

        private CommonDocumentCollectionViewModel _documents;
        private string _companyId;
        private bool _isReadOnly;
        /// <summary>
        /// A null parameter keeps the previous company. The collection is rebuilt each time, and
        /// the old one is cleaned up first so its resources are released.
        /// </summary>
        public override void Refresh(CompanyDocumentParameter parameter)
        {
            if (parameter != null)
            {
                _companyId = parameter.CompanyId;
                // When the tab is opened from the company maintainer, the documents are shown
                // read-only.
                IsReadOnly = parameter.IsFromCompanyMaintainer;
            }
            // Without a company id nothing is rebuilt, and any existing collection stays in place
            // unchanged.
            if (!String.IsNullOrWhiteSpace(_companyId))
            {
                // Cleaning up the old collection before replacing it keeps two collections from
                // being alive for the same tab.
                if (Documents != null)
                {
                    Documents.Cleanup();
                    Documents = null;
                }
                Documents = new CommonDocumentCollectionViewModel(NavigationContext, _companyId);
                Documents.IsReadOnly = IsReadOnly;
                Documents.Refresh();
            }
        }

        public override void Cleanup()
        {
            // Uses the same message type and handler as the constructor's registration, so later
            // document changes no longer reach this object.
            Messenger.Default.Unregister<EntityChangedMessage<CompanyCertificateDocumentDetail>>(this, DocumentListChanged);
            // Works on the field instead of the property, so no property-changed notification is
            // raised while the view model is being torn down.
            if (_documents != null)
            {
                _documents.Cleanup();
                _documents = null;
            }
            base.Cleanup();
        }

        public CommonDocumentCollectionViewModel Documents
        {
            get { return _documents; }
            set
            {
                _documents = value;
                RaisePropertyChanged(() => Documents);
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }
    }
}
