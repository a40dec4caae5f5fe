/*
 * Drives a search form for replicated documents in either the import or export direction and shows
 * the matches in an ImportExportDocumentCollectionViewModel. Initialise builds the result list,
 * the site lookup and two status pick lists. Cleanup detaches and tears these down again. Most
 * filter setters re-raise SearchCommand's can-execute state, so Search becomes available once any
 * filter holds a value. Search validates the form and copies the filters for the chosen direction
 * into a request, which the list stores through SetFilters before it refreshes. The validation
 * rule and Search dereference SiteListLookupControl, so they rely on Initialise having run first.
 */
extern alias Beta;
using Beta::Unity;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using VM = EvraTo.Framework.Common.ViewModel;
using VMLookup = EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ImportExportDocumentTracking
{
    public class ImportExportDocumentTrackingViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// True selects the import direction, which uses the received dates and the import status
        /// list; false selects export, which uses the sent dates and the export status list.
        /// </summary>
        bool _documentTrackingType;
        ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        /// <summary>
        /// Mirrors the text typed into the site lookup and is read only by the validation rule.
        /// </summary>
        string _siteListSearchText;
        string _primaryKey;
        DateTime? _documentReceivedFromDate;
        DateTime? _documentReceivedToDate;
        DateTime? _documentSentFromDate;
        DateTime? _documentSentToDate;
        SpecialisedObservableCollection<ImportExportDocumentStatus> _importDocumentStatusList;
        SpecialisedObservableCollection<ImportExportDocumentStatus> _exportDocumentStatusList;
        /// <summary>
        /// Null means no status filter is sent for that direction.
        /// </summary>
        ImportExportDocumentStatus? _importStatusSelectedItem;
        ImportExportDocumentStatus? _exportStatusSelectedItem;
        ImportExportDocumentCollectionViewModel _importExportDocumentCollection;

        #endregion fields

        #region properties

        /// <summary>
        /// The setter does not re-raise command state, because CanSearch checks both date pairs and
        /// both statuses whatever the direction.
        /// </summary>
        public bool DocumentTrackingType
        {
            get
            {
                return _documentTrackingType;
            }
            set
            {
                Set(() => DocumentTrackingType, ref _documentTrackingType, value);
            }
        }

        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get
            {
                return _siteListLookupControl;
            }
            set
            {
                // Set returns true only when the value actually changed, so command state is
                // re-raised only on real changes; the other filter setters follow the same
                // pattern.
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SiteListSearchText
        {
            get
            {
                return _siteListSearchText;
            }
            set
            {
                Set(() => SiteListSearchText, ref _siteListSearchText, value);
            }
        }

        public string PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
            set
            {
                if (Set(() => PrimaryKey, ref _primaryKey, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? DocumentReceivedFromDate
        {
            get
            {
                return _documentReceivedFromDate;
            }
            set
            {
                if (Set(() => DocumentReceivedFromDate, ref _documentReceivedFromDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? DocumentReceivedToDate
        {
            get
            {
                return _documentReceivedToDate;
            }
            set
            {
                if (Set(() => DocumentReceivedToDate, ref _documentReceivedToDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? DocumentSentFromDate
        {
            get
            {
                return _documentSentFromDate;
            }
            set
            {
                if (Set(() => DocumentSentFromDate, ref _documentSentFromDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? DocumentSentToDate
        {
            get
            {
                return _documentSentToDate;
            }
            set
            {
                if (Set(() => DocumentSentToDate, ref _documentSentToDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The import list holds every enum value; the export list built in Initialise leaves out
        /// two of them.
        /// </summary>
        public SpecialisedObservableCollection<ImportExportDocumentStatus> ImportDocumentStatusList
        {
            get
            {
                return _importDocumentStatusList;
            }
            set
            {
                Set(() => ImportDocumentStatusList, ref _importDocumentStatusList, value);
            }
        }

        public SpecialisedObservableCollection<ImportExportDocumentStatus> ExportDocumentStatusList
        {
            get
            {
                return _exportDocumentStatusList;
            }
            set
            {
                Set(() => ExportDocumentStatusList, ref _exportDocumentStatusList, value);
            }
        }

        public ImportExportDocumentStatus? ImportStatusSelectedItem
        {
            get
            {
                return _importStatusSelectedItem;
            }
            set
            {
                if (Set(() => ImportStatusSelectedItem, ref _importStatusSelectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public ImportExportDocumentStatus? ExportStatusSelectedItem
        {
            get
            {
                return _exportStatusSelectedItem;
            }
            set
            {
                if (Set(() => ExportStatusSelectedItem, ref _exportStatusSelectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public ImportExportDocumentCollectionViewModel ImportExportDocumentCollection
        {
            get
            {
                return _importExportDocumentCollection;
            }
            set
            {
                Set(() => ImportExportDocumentCollection, ref _importExportDocumentCollection, value);
            }
        }
        #endregion properties

        #region commands

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }
        #endregion commands


        #region constructor

        /// <summary>
        /// Both paths set DocumentTrackingType to true, so the screen always opens in import mode.
        /// </summary>
        public ImportExportDocumentTrackingViewModel() : base("Document Tracking", "Document Tracking", new ResourceIcon("TrackingGeometry"))
        {
            AddValidationRules();
            if (IsInDesignMode)
            {
                DocumentTrackingType = true;
            }
            DocumentTrackingType = true;
        }

        #endregion constructor

        #region methods

        /// <summary>
        /// The SearchCommand getter creates the command on first access, so this call can build it
        /// before raising the change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            // Flags text left in the lookup that did not resolve to a site: typed text with no
            // selection gives the message, while empty text or a chosen site gives null.
            ValidationRules.Add(GetPropertyName(() => SiteListSearchText), () =>
            {
                if (SiteListLookupControl.SelectedItem == null && !string.IsNullOrEmpty(SiteListSearchText))
                {
                    return "Select valid site or clear input";
                }
                return null;
            });
        }

        private bool CanSearch()
        {
            // Because && binds tighter than ||, the three site checks form one term, and any
            // single filter enables Search. For example, an export status chosen while in import
            // mode still enables Search, although Search then leaves that status out of the
            // request.
            return SiteListLookupControl != null && SiteListLookupControl.SelectedItem != null && SiteListLookupControl.SelectedItem.Entity != null
                   || !string.IsNullOrEmpty(PrimaryKey)
                   || DocumentReceivedFromDate.HasValue
                   || DocumentReceivedToDate.HasValue
                   || DocumentSentFromDate.HasValue
                   || DocumentSentToDate.HasValue
                   || ImportStatusSelectedItem.HasValue
                   || ExportStatusSelectedItem.HasValue;
        }

        private void Search()
        {
            if (Validate())
            {
                ReplicationDocumentTrackingRequest documentTrackingRequest = new ReplicationDocumentTrackingRequest();
                // The list's ignore command reads 1 as the import direction and any other value as
                // export.
                documentTrackingRequest.IsImportRequest = DocumentTrackingType ? 1 : 2;
                documentTrackingRequest.PrimaryKeyValue = PrimaryKey;

                // With no site chosen, VesselId keeps the value the new request starts with.
                if (SiteListLookupControl.SelectedItem != null && SiteListLookupControl.SelectedItem.Entity != null)
                {
                    documentTrackingRequest.VesselId = SiteListLookupControl.SelectedItem.Entity.SiteId;
                }
                // Only the date pair for the current direction is copied; the other pair stays in
                // the form but is not sent.
                if (DocumentTrackingType)
                {
                    documentTrackingRequest.FromDate = DocumentReceivedFromDate;
                    documentTrackingRequest.ToDate = DocumentReceivedToDate;
                }
                else
                {
                    documentTrackingRequest.FromDate = DocumentSentFromDate;
                    documentTrackingRequest.ToDate = DocumentSentToDate;
                }
                // A status is taken only from the list that matches the direction, so a selection
                // in the other list is dropped.
                if (ImportStatusSelectedItem.HasValue && DocumentTrackingType)
                {
                    var status = ImportStatusSelectedItem.Value;
                    documentTrackingRequest.DocumentStatusId = Convert.ToInt32(status.GetKeyValue());
                }
                else if (ExportStatusSelectedItem.HasValue && !DocumentTrackingType)
                {
                    var status = ExportStatusSelectedItem.Value;
                    documentTrackingRequest.DocumentStatusId = Convert.ToInt32(status.GetKeyValue());
                }
                // SetFilters must come before Refresh, because GetItems reads the stored request
                // when it loads pages.
                ImportExportDocumentCollection.SetFilters(documentTrackingRequest);
                ImportExportDocumentCollection.Refresh();
            }
        }

        private void ClearSearch()
        {
            if (SiteListLookupControl != null)
            {
                // Both the lookup's selection and its state are reset, and the result list is
                // emptied, before the filter values are nulled.
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }
            if (ImportExportDocumentCollection != null)
            {
                ImportExportDocumentCollection.Clear();
            }

            DocumentReceivedFromDate = null;
            DocumentReceivedToDate = null;
            DocumentSentFromDate = null;
            DocumentSentToDate = null;
            PrimaryKey = null;
            ImportStatusSelectedItem = null;
            ExportStatusSelectedItem = null;
            // Each setter above re-raises only when its value changed, so this final call also
            // updates the command when every field was already empty.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Passed to the lookup in Initialise; a new selection re-evaluates CanSearch and clears
        /// the mirrored text, so the validation rule stops reporting.
        /// </summary>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            RaiseCommandChanges();
            SiteListSearchText = null;
        }

        /// <summary>
        /// The argument is unused; the text is read back from the lookup's CurrentTextSearch.
        /// </summary>
        private void SitelistCurrentSearchTextChanged(string searchText)
        {
            if (SiteListLookupControl != null)
            {
                SiteListSearchText = SiteListLookupControl.CurrentTextSearch;
            }
        }

        protected override void Initialise()
        {
            ImportExportDocumentCollection = new ImportExportDocumentCollectionViewModel(NavigationContext);
            // The selection callback goes in through the constructor, while the search-text event
            // is subscribed next and detached again in Cleanup.
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            SiteListLookupControl.IsHubRequired = true;
            SiteListLookupControl.OnCurrentSearchTextChanged += SitelistCurrentSearchTextChanged;

            ImportDocumentStatusList = new SpecialisedObservableCollection<ImportExportDocumentStatus>();
            foreach (ImportExportDocumentStatus documentStatus in Enum.GetValues(typeof(ImportExportDocumentStatus)))
            {
                ImportDocumentStatusList.Add(documentStatus);
            }


            ExportDocumentStatusList = new SpecialisedObservableCollection<ImportExportDocumentStatus>();
            foreach (ImportExportDocumentStatus documentStatus in Enum.GetValues(typeof(ImportExportDocumentStatus)))
            {
                // The export list skips these two statuses, and the import list keeps them.
                if(documentStatus == ImportExportDocumentStatus.RtefailedToDelete || documentStatus == ImportExportDocumentStatus.EmailDocDeleted)
                {
                    continue;
                }

                ExportDocumentStatusList.Add(documentStatus);
            }
        }

        public override void Cleanup()
        {
            if (SiteListLookupControl != null)
            {
                // The handler is detached before the lookup is cleaned up, so the lookup keeps no
                // reference back to this view model.
                SiteListLookupControl.OnCurrentSearchTextChanged -= SitelistCurrentSearchTextChanged;
                SiteListLookupControl.CleanupItems();
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (ImportDocumentStatusList != null)
            {
                ImportDocumentStatusList.Cleanup();
                ImportDocumentStatusList = null;
            }
            if (ExportDocumentStatusList != null)
            {
                ExportDocumentStatusList.Cleanup();
                ExportDocumentStatusList = null;
            }
            // Clearing through the setters also raises property-changed and re-raises command
            // state.
            if (ImportStatusSelectedItem != null)
            {
                ImportStatusSelectedItem = null;
            }
            if (ExportStatusSelectedItem != null)
            {
                ExportStatusSelectedItem = null;
            }
            if (ImportExportDocumentCollection != null)
            {
                ImportExportDocumentCollection.Cleanup();
                ImportExportDocumentCollection = null;
            }
            // Once these fields are dropped, a later access to the command getters builds new
            // commands.
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }

        #endregion methods
    }
}
