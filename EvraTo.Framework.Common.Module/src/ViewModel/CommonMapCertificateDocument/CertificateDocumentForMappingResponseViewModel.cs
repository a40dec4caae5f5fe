/*
 * Wraps a CertificateDocumentForMappingResponse entity so a view can bind to it, track edits and
 * validate them. DocId, DocDesc, CdtId and Group read from and write to the entity. Their setters
 * run partial hooks and mark the wrapper dirty only when the value really changes. Collections,
 * PstId, IsDeleted and CertificatesRequiredByDesc live only in view-model fields and never mark it
 * dirty. Both full constructors end in OnInitialised, which registers a rule requiring at least
 * one selected "required by" entry; the constructor that builds a fresh entity runs OnCreated
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument
{
    public partial class CertificateDocumentForMappingResponseViewModel : BaseEntityWrapper<CertificateDocumentForMappingResponse>
    {
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so validations are registered once
        /// through the three-argument constructor.
        /// </summary>
        public CertificateDocumentForMappingResponseViewModel(CertificateDocumentForMappingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties

        private bool _isEnableToRemove = true;

        public string DocId
        {
            // Yields null when no entity is wrapped.
            get => Entity != null ? Entity.DocId : default(string);
            set
            {
                // Without an entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook may rewrite value before the comparison; when no part of the class
                    // implements it, the call does nothing.
                    OnDocIdChanging(ref value);
                    // Dirty marking and the changed hook run only on a real change, e.g. assigning
                    // "A" over "A" skips both.
                    if (!Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                        OnDocIdChanged();
                    }
                    // Raised even when nothing changed, so bindings re-read a value the changing
                    // hook may have altered.
                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        public string DocDesc
        {
            // Same write-through pattern as DocId: null without an entity, dirty and changed hook
            // only on a real change.
            get => Entity != null ? Entity.DocDesc : default(string);
            set
            {
                if (Entity != null)
                {
                    OnDocDescChanging(ref value);
                    if (!Equals(Entity.DocDesc, value))
                    {
                        Entity.DocDesc = value;
                        AddConditionalIsDirty();
                        OnDocDescChanged();
                    }
                    RaisePropertyChanged(() => DocDesc);
                }
            }
        }

        public string CdtId
        {
            // Same write-through pattern as DocId, applied to the entity's CdtId.
            get => Entity != null ? Entity.CdtId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnCdtIdChanging(ref value);
                    if (!Equals(Entity.CdtId, value))
                    {
                        Entity.CdtId = value;
                        AddConditionalIsDirty();
                        OnCdtIdChanged();
                    }
                    RaisePropertyChanged(() => CdtId);
                }
            }
        }

        public string Group
        {
            // Same write-through pattern as DocId, applied to the entity's Group.
            get => Entity != null ? Entity.Group : default(string);
            set
            {
                if (Entity != null)
                {
                    OnGroupChanging(ref value);
                    if (!Equals(Entity.Group, value))
                    {
                        Entity.Group = value;
                        AddConditionalIsDirty();
                        OnGroupChanged();
                    }
                    RaisePropertyChanged(() => Group);
                }
            }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookupsViewModel> _requiredCertificatesList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _selectedRequiredByList;
        private int _selectedRequiredByCount;
        private string _certificatesRequiredByDesc;
        private bool _isDeleted;
        private bool _isSelected;

        /// <summary>
        /// Held on the view model only; the wrapped entity is not updated from it.
        /// </summary>
        private List<CertificateMappingDetail> _certificateMappingDetail;

        #endregion Properties

        #region Constructor & Destructor
        /// <summary>
        /// Wraps an existing entity, so OnCreated is not called here.
        /// </summary>
        public CertificateDocumentForMappingResponseViewModel(CertificateDocumentForMappingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Builds a new empty entity; OnCreated runs before the validations are registered.
        /// </summary>
        public CertificateDocumentForMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CertificateDocumentForMappingResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Propeties

        /// <summary>
        /// Backs PstId; the value is not stored on the entity.
        /// </summary>
        private string _pstId;

        #endregion

        #region Related to validation

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {

            // The rule returns an error message for a null or empty selection and null when at
            // least one item is selected.
            AddPropertyValidation(() => SelectedRequiredByList, () =>
            {
                // string.Format with no arguments returns the text unchanged.
                if (SelectedRequiredByList == null || !SelectedRequiredByList.Any())
                    return string.Format("Select at least one required by.");
                return null;
            });
        }
        #endregion
        /// <summary>
        /// Optional hooks called by the entity-backed setters above; Changing takes the value by
        /// ref so an implementation can adjust it.
        /// </summary>
        partial void OnDocIdChanging(ref string value);
        partial void OnDocIdChanged();
        partial void OnDocDescChanging(ref string value);
        partial void OnDocDescChanged();
        partial void OnCdtIdChanging(ref string value);
        partial void OnCdtIdChanged();
        partial void OnGroupChanging(ref string value);
        partial void OnGroupChanged();

        /// <summary>
        /// The setter does not compare values, so every assignment notifies, even of the same
        /// instance; replacing the list does not mark the wrapper dirty.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> SelectedRequiredByList
        {
            get { return _selectedRequiredByList; }
            set
            {
                _selectedRequiredByList = value;
                RaisePropertyChanged(() => SelectedRequiredByList);
            }
        }

        public List<CertificateMappingDetail> CertificateMappingDetail
        {
            get { return _certificateMappingDetail; }
            set
            {
                _certificateMappingDetail = value;
                RaisePropertyChanged(() => CertificateMappingDetail);
            }
        }

        /// <summary>
        /// Stores and notifies like SelectedRequiredByList; no dirty marking.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookupsViewModel> RequiredCertificatesList
        {
            get { return _requiredCertificatesList; }
            set
            {
                _requiredCertificatesList = value;
                RaisePropertyChanged(() => RequiredCertificatesList);
            }
        }

        public string PstId
        {
            get { return _pstId; }
            set
            {
                _pstId = value;
                RaisePropertyChanged(() => PstId);
            }
        }

        /// <summary>
        /// Only a view-model flag; setting it does not alter the entity.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }


        private string _certificatesRequiredByDescValue;

        public string CertificatesRequiredByDesc
        {
            get { return _certificatesRequiredByDescValue; }
            // Uses the base Set helper instead of the explicit assign-and-notify pattern used by
            // the other field-backed properties.
            set { Set(() => CertificatesRequiredByDesc, ref _certificatesRequiredByDescValue, value); }
        }
    }
}
