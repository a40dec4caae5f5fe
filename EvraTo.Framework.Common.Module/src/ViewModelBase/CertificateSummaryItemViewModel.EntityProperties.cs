/*
 * View model around a CertificateSummaryItem. It has two kinds of property. View-state values such
 * as the port-planning parameters, range type and certificate identifiers live on the view model
 * and notify through MvvmLight Set. The vessel and menu properties read and write Entity directly
 * and mark the item dirty when their value changes. Every constructor that takes a navigation
 * context chains down to one base constructor call, which passes the entity (or a new empty one),
 * an edit flag and the dirty-marking choice.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using System.Windows;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CertificateSummaryItem. The range commands publish the chosen filter through
    /// Messenger.Default, so other screens can react without a direct reference to this view model.
    /// </summary>
    public partial class CertificateSummaryItemViewModel : BaseEntityWrapper<CertificateSummaryItem>
    {
        /// <summary>
        /// MvvmLight Set compares the new value with the old one first. It raises PropertyChanged
        /// only when they differ, so assigning the same value again is silent.
        /// </summary>
        public PortPlanningParamters PortParameters
        {
            get { return _portParameters; }
            set { Set(() => PortParameters, ref _portParameters, value); }
        }

        public bool IsFromPortPlanning
        {
            get { return _isFromPortPlanning; }
            set { Set(() => IsFromPortPlanning, ref _isFromPortPlanning, value); }
        }

        public bool IsFromVesselDashboard
        {
            get { return _isFromVesselDashboard; }
            set { Set(() => IsFromVesselDashboard, ref _isFromVesselDashboard, value); }
        }

        public string DefaultSelectedVesselCertificateId
        {
            get
            {
                return _defaultSelectedVesselCertificateId;
            }
            set { Set(() => DefaultSelectedVesselCertificateId, ref _defaultSelectedVesselCertificateId, value); }
        }

        public bool IsSummary
        {
            get { return _isSummary; }
            set { Set(() => IsSummary, ref _isSummary, value); }
        }

        /// <summary>
        /// Nullable, so null is a value of its own. Moving from a range to null, or from null to a
        /// range, still counts as a change and notifies.
        /// </summary>
        public CertificateRangeType? SelectedRangeType
        {
            get { return _selectedRangeType; }
            set { Set(() => SelectedRangeType, ref _selectedRangeType, value); }
        }

        /// <summary>
        /// Plain setter with no PropertyChanged, so a binding does not refresh when this value is
        /// replaced.
        /// </summary>
        public CertificatePreviewFilter CertificateFilter
        {
            get { return _certificateFilter; }
            set { _certificateFilter = value; }
        }

        /// <summary>
        /// Plain setter with no PropertyChanged, unlike SelectedRangeType, which notifies.
        /// </summary>
        public CertificateRangeType? CertificateStatus
        {
            get { return _certificateStatus; }
            set { _certificateStatus = value; }
        }

        public string CertificateName
        {
            get { return _certificateName; }
            set { Set(() => CertificateName, ref _certificateName, value); }
        }

        /// <summary>
        /// Three-state flag: null differs from false, and Set treats a move between them as a
        /// change.
        /// </summary>
        public bool? IsAllStatusSelected
        {
            get { return _isAllStatusSelected; }
            set { Set(() => IsAllStatusSelected, ref _isAllStatusSelected, value); }
        }

        public string CertificateCode
        {
            get { return _certificateCode; }
            set { Set(() => CertificateCode, ref _certificateCode, value); }
        }
        public string VesselCertificateId
        {
            get { return _vesselCertificateId; }
            set { Set(() => VesselCertificateId, ref _vesselCertificateId, value); }
        }

        public string CertificateNumber
        {
            get { return _certificateNumber; }
            set { Set(() => CertificateNumber, ref _certificateNumber, value); }
        }
        public bool IsFromOrders
        {
            get { return _isFromOrders; }
            set { Set(() => IsFromOrders, ref _isFromOrders, value); }
        }
        /// <summary>
        /// Only the four-argument constructor writes this field directly. Any other change goes
        /// through the IsSummary setter.
        /// </summary>
        bool _isSummary = false;

        /// <summary>
        /// Chains to the three-argument constructor and then sets the field directly. No change
        /// notification is raised for IsSummary during construction.
        /// </summary>
        public CertificateSummaryItemViewModel(CertificateSummaryItem entity, INavigationContext navigationContext, bool isSummary, bool isStartMarkingDirty)
            : this(entity, navigationContext, isStartMarkingDirty)
        {
            // Runs after the whole constructor chain, the base constructor included, has finished.
            // Until then IsSummary reads false.
            this._isSummary = isSummary;
        }

        #region Property setter getter

        /// <summary>
        /// Entity-backed properties share one pattern. With no Entity, the getter returns default
        /// and the setter does nothing, not even notify. Only a changed value marks the item dirty,
        /// but PropertyChanged is raised on every set.
        /// </summary>
        public UserMenuItem MenuItem
        {
            // With no Entity, the getter returns the type's default and never touches Entity.
            get { return Entity is null ? default : Entity.MenuItem; }
            // The static object.Equals treats two nulls as equal. Setting null on a field that is
            // already null therefore does not mark the item dirty.
            set { if (Entity != null) { if (!Equals(Entity.MenuItem, value)) { Entity.MenuItem = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MenuItem); } }
        }
        public string VesselId
        {
            get { return Entity is null ? default : Entity.VesselId; }
            // String ids compare by value. Typing the same text again raises PropertyChanged but
            // leaves the dirty state alone.
            set { if (Entity != null) { if (!Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselId); } }
        }
        public string VesselName
        {
            get { return Entity is null ? default : Entity.VesselName; }
            set { if (Entity != null) { if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselName); } }
        }
        public string VesseltypeId
        {
            get { return Entity is null ? default : Entity.VesseltypeId; }
            set { if (Entity != null) { if (!Equals(Entity.VesseltypeId, value)) { Entity.VesseltypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesseltypeId); } }
        }
        public string VesselType
        {
            get { return Entity is null ? default : Entity.VesselType; }
            set { if (Entity != null) { if (!Equals(Entity.VesselType, value)) { Entity.VesselType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselType); } }
        }
        public string VesselStatusId
        {
            get { return Entity is null ? default : Entity.VesselStatusId; }
            set { if (Entity != null) { if (!Equals(Entity.VesselStatusId, value)) { Entity.VesselStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselStatusId); } }
        }
        public string VesselStatus
        {
            get { return Entity is null ? default : Entity.VesselStatus; }
            set { if (Entity != null) { if (!Equals(Entity.VesselStatus, value)) { Entity.VesselStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselStatus); } }
        }
        #endregion Property setter getter

        #region Ctor(s)
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CertificateSummaryItemViewModel(CertificateSummaryItem entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// The last base argument is true in every constructor here that takes a context. Only the
        /// third argument, the edit flag, differs between the two base calls.
        /// </summary>
        public CertificateSummaryItemViewModel(CertificateSummaryItem entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// Uses a new, empty CertificateSummaryItem and turns dirty marking on.
        /// </summary>
        public CertificateSummaryItemViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Starts from a new, empty CertificateSummaryItem. The third base argument is true here
        /// and false when an entity is passed in.
        /// </summary>
        public CertificateSummaryItemViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CertificateSummaryItem(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes nothing to the base constructor. If Entity stays null, the entity-backed
        /// properties read as default and ignore writes.
        /// </summary>
        public CertificateSummaryItemViewModel()
        { }
        #endregion Ctor(s)
    }
}
