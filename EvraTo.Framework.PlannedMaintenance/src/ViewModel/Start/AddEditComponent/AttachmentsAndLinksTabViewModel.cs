/*
 * Backs the attachments-and-links tab of a component. It builds one
 * DocumentDetailCollectionViewModel for the component and vessel given at construction, refreshes
 * it on each tab refresh and reports changes back to the owner. Document-collection changes, and
 * in edit mode property-value changes, call RaiseValuesChanged. That method copies the attachment
 * count into the shared ComponentMainViewModel and invokes the ValuesChanged callback.
 * IsControlEnabled combines the user's tab rights with the view-mode flag, and SetEditMode
 * recomputes it and refreshes the collection.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class AttachmentsAndLinksTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        /// <summary>
        /// Callback from the owner, invoked after each attachment-count update; it may be null.
        /// </summary>
        public System.Action ValuesChanged;

        #region fields

        private string _componentId;
        private string _vesselId;

        #endregion

        #region properties
        private DocumentDetailCollectionViewModel _attachmentAndLinksCollection;
        public DocumentDetailCollectionViewModel AttachmentAndLinksCollection
        {
            get
            {
                return _attachmentAndLinksCollection;
            }
            set
            {
                Set(() => AttachmentAndLinksCollection, ref _attachmentAndLinksCollection, value);
            }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private bool _isControlEnabled;
        public bool IsControlEnabled
        {
            get { return _isControlEnabled; }
            set
            {
                Set(() => IsControlEnabled, ref _isControlEnabled, value);
            }
        }
        private ComponentMainViewModel _sharedObject;
        public ComponentMainViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        /// <summary>
        /// When the shared component has no PtrId, rights are granted without a security lookup;
        /// otherwise the permission of a fixed PlannedMaintenance security key decides.
        /// </summary>
        public bool HasTabRights
        {
            get
            {
                if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    return true;
                }
                return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission;
            }
        }
       

        #endregion

        #region constructor

        /// <summary>
        /// The ids used by this tab come from here, not from Refresh; a null selectedVessel leaves
        /// the vessel id null.
        /// </summary>
        public AttachmentsAndLinksTabViewModel(INavigationContext context, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, string componentId, 
            ComponentMainViewModel sharedObject, System.Action valuesChanged)
            : base(context, "ATTACHMENTS AND LINKS", true, false)
        {
            SharedObject = sharedObject;
            ValuesChanged = valuesChanged;
            _vesselId = selectedVessel?.Identifier;
            _componentId = componentId;
        }

        #endregion

        #region methods

        public override void Refresh(ComponentMainViewModel parameter)
        {
            // The parameter is only checked for null and its contents are not read; a null
            // parameter skips the refresh.
            if (parameter != null)
            {
                AddIsBusy();
                try
                {
                    RefreshAttachments();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        private void RefreshAttachments()
        {
            // Built on the first refresh only, with fixed parameters that exclude the sign-verify
            // document category; later refreshes reuse it.
            if (AttachmentAndLinksCollection == null)
            {
                AttachmentAndLinksCollection = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _componentId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.PMSComponents,
                    Category = DocumentCategory.PMSComponent,
                    ExcludeDctId = new List<string> { EnumsHelper.GetKeyValue(DocumentCategoryType.SignVerifyDocument) },
                    EtxId = "GLAS00000087",
                    HasDocumentManagerLinking = true,
                    IsAuditLog=true
                });
            }
            AttachmentAndLinksCollection.Refresh();
            // The completion hook is assigned, replacing any earlier value, and RaiseValuesChanged
            // is added to the collection-changed event after Refresh has been started.
            AttachmentAndLinksCollection.OnRefreshComplete = OnRefreshComplete;
            AttachmentAndLinksCollection.OnDocumentCollectionChanged += RaiseValuesChanged;
        }

        private void OnRefreshComplete()
        {
            if (AttachmentAndLinksCollection != null)
            {
                // Property-value changes are tracked only once a refresh completes outside view
                // mode, so edits made in view mode do not trigger RaiseValuesChanged.
                if (!_isInViewMode)
                {
                    AttachmentAndLinksCollection.OnPropertyValuesChanged += RaiseValuesChanged;
                }
            }
        }

        public void RaiseValuesChanged()
        {
            if (SharedObject != null)
            {
                // The count is read from AttachmentAndLinksCollection, so that collection must
                // exist whenever this runs with a SharedObject set.
                SharedObject.AttachmentAndLinksCount = AttachmentAndLinksCollection.AttachmentCount;
            }
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        /// <summary>
        /// Order matters: view mode is cleared before the refresh, so OnRefreshComplete sees edit
        /// mode and subscribes to property-value changes. Refresh must already have run with a
        /// non-null parameter, because the collection is used directly.
        /// </summary>
        public void SetEditMode()
        {
            IsInViewMode = false;
            CheckIsControlEnabled();
            AttachmentAndLinksCollection.Refresh();
        }

        public void CheckIsControlEnabled()
        {
            // Enabled only when the user has tab rights and the tab is not in view mode; for
            // example, rights granted with view mode on gives false.
            IsControlEnabled = HasTabRights && !_isInViewMode;
        }

        public override void Cleanup()
        {
            // Handlers are detached before the collection is cleaned up and dropped, so the
            // collection no longer calls into this tab.
            if (AttachmentAndLinksCollection != null)
            {
                AttachmentAndLinksCollection.OnDocumentCollectionChanged -= RaiseValuesChanged;
                AttachmentAndLinksCollection.OnRefreshComplete -= OnRefreshComplete;
                AttachmentAndLinksCollection.OnPropertyValuesChanged -= RaiseValuesChanged;
                AttachmentAndLinksCollection.Cleanup();
                AttachmentAndLinksCollection = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
