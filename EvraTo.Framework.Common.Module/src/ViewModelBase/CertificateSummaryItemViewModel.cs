/*
 * Wraps a certificate summary entity and exposes its counts (total, overdue, in range, total
 * records) as bindable properties that read through to the entity and mark the wrapper dirty on
 * change. Four lazily built commands pick a certificate range, store it in _selectedRangeType and
 * broadcast it as a SelectionMessage through the default messenger, tagged with the navigation
 * context ID so listeners can tell contexts apart. After every selection except Due, the
 * OnAllSelected callback runs once the message has gone out. Cleanup drops callbacks, menu
 * actions, commands and filter state before handing over to the base cleanup.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using CertificatePreviewFilter = EvraTo.DataServices.Shared.Contracts.Common.CertificatePreviewFilter;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CertificateSummaryItemViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.CertificateSummaryItem>
    {
        #region Events

        /// <summary>
        /// Called after In range, Overdue and All are selected, but not after Due.
        /// </summary>
        public Action OnAllSelected;

        #endregion

        #region Callbacks

        /// <summary>
        /// A single public delegate field rather than an event, so plain assignment replaces any
        /// handler already set; Cleanup sets it back to null.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> OnSelectedCraftChanged;


        #endregion
        #region Variables

        private PortPlanningParamters _portParameters;
        private Boolean _isFromPortPlanning;
        private Boolean _isFromVesselDashboard;
        private String _defaultSelectedVesselCertificateId;
        private SpecialisedObservableCollection<MenuItem> _actions; 
        /// <summary>
        /// Holds the last range picked through the commands; null stands for the "all" selection
        /// rather than for "nothing chosen yet".
        /// </summary>
        private CertificateRangeType? _selectedRangeType;
        private CertificatePreviewFilter _certificateFilter;
        private CertificateRangeType? _certificateStatus;
        private String _certificateName;
        private Boolean? _isAllStatusSelected;
        private String _certificateCode;
        private String _vesselCertificateId;
        private String _certificateNumber;
        private Boolean _isFromOrders;
        /// <summary>
        /// The four command fields stay null until their property is first read, and Cleanup resets
        /// them to null.
        /// </summary>
        private RelayCommand _inRangeCommand;
        private RelayCommand _dueCommand;
        private RelayCommand _overDueCommand;
        private RelayCommand _selectAllCommand;

        #endregion

        #region TableOfContents

        /// <summary>
        /// Created lazily. Reading it after Cleanup creates a new, empty collection.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions => _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>());

        /// <summary>
        /// Each command is built on first read and the same instance is returned until Cleanup; a
        /// read after Cleanup builds a new command that is still bound to this instance.
        /// </summary>
        public RelayCommand InRangeCommand => _inRangeCommand ?? (_inRangeCommand = new RelayCommand(this.SelectInRange));
        public RelayCommand DueCommand => _dueCommand ?? (_dueCommand = new RelayCommand(this.SelectDue));
        public RelayCommand OverDueCommand => _overDueCommand ?? (_overDueCommand = new RelayCommand(this.SelectOverdue));
        public RelayCommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new RelayCommand(this.SelectAll));

        /// <summary>
        /// Unlike the other range selections, this does not call OnAllSelected.
        /// </summary>
        void SelectDue()
        {
            _selectedRangeType = CertificateRangeType.UpComing;
            // The message carries NavigationContext.ID alongside the range type.
            Messenger.Default.Send(new SelectionMessage<CertificateRangeType?>(CertificateRangeType.UpComing,this.NavigationContext.ID));
        }

        /// <summary>
        /// The order is to store the range, then send the message, then run the callback, so
        /// OnAllSelected only runs after the message has been sent.
        /// </summary>
        void SelectInRange()
        {
            _selectedRangeType = CertificateRangeType.InRange;
            Messenger.Default.Send(new SelectionMessage<CertificateRangeType?>(CertificateRangeType.InRange, this.NavigationContext.ID));
            // Checked for null because no handler may have been assigned; without the check,
            // invoking the delegate would throw.
            if (this.OnAllSelected != null)
                this.OnAllSelected();
        }

        void SelectOverdue()
        {
            _selectedRangeType = CertificateRangeType.Overdue;
            Messenger.Default.Send(new SelectionMessage<CertificateRangeType?>(CertificateRangeType.Overdue, this.NavigationContext.ID));
            if (this.OnAllSelected != null)
                this.OnAllSelected();
        }

        void SelectAll()
        {
            // A null range type means no range filter, which is the "all" selection.
            _selectedRangeType = null;
            // The payload type is a nullable range type, which is what lets null travel as the
            // "all" value.
            Messenger.Default.Send(new SelectionMessage<CertificateRangeType?>(null, this.NavigationContext.ID));
            if (this.OnAllSelected != null)
                this.OnAllSelected();
        }

        /// <summary>
        /// Event handlers and callbacks are dropped first, and base.Cleanup runs last after this
        /// class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the callback first means nothing outside can be called back while the rest
            // of the state is being torn down.
            if (this.OnAllSelected != null)
                this.OnAllSelected = null;

            if (_actions != null)
            {
                // Items are cleaned up before the collection is cleared, because after Clear they
                // are no longer reachable through it.
                this._actions.CleanupItems();
                this._actions.Clear();
                this._actions.Cleanup();
                // A later read of Actions will build a fresh collection.
                this._actions = null;
            }

            // The commands are only dropped, not disposed; any view still bound to the old
            // instances keeps them, while new reads get fresh ones.
            if (_inRangeCommand != null)
            {
                this._inRangeCommand = null;
            }
            if (_dueCommand != null)
            {
                this._dueCommand = null;
            }
            if (_overDueCommand != null)
            {
                this._overDueCommand = null;
            }
            if (_selectAllCommand != null)
            {
                this._selectAllCommand = null;
            }
            
            // The filter is cleared through its property, so any logic in that setter runs.
            if (this.CertificateFilter != null)
            {
                this.CertificateFilter = null;
            }

            // Unlike the filter, this field is cleared directly, so no property setter logic runs
            // for it.
            _portParameters = null;

            if (this.OnSelectedCraftChanged != null)
                this.OnSelectedCraftChanged = null;

            // Runs last so the base class tears down only after this class has let go of its own
            // references.
            base.Cleanup();
        }

        #endregion

        #region TotalCertificates

        /// <summary>
        /// Reads null when no entity is wrapped, and a set is ignored in that case. Object.Equals
        /// treats two nulls as equal, so setting null over null is not a change. PropertyChanged is
        /// raised even when the value is unchanged, but only a real change marks the item dirty:
        /// with 5 stored, setting 5 notifies without marking dirty, while setting 6 does both.
        /// </summary>
        public Int32? TotalCertificates
        {
            get { return Entity != null ? Entity.TotalCertificates : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.TotalCertificates, value))
                {
                    Entity.TotalCertificates = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.TotalCertificates);
            }
        }

        #endregion

        #region OverdueCertificates

        /// <summary>
        /// Same read-through and dirty-tracking pattern as TotalCertificates, applied to the
        /// overdue count.
        /// </summary>
        public Int32? OverdueCertificates
        {
            get { return Entity != null ? Entity.OverdueCertificates : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.OverdueCertificates, value))
                {
                    Entity.OverdueCertificates = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.OverdueCertificates);
            }
        }

        #endregion

        #region InRangeCertificates

        /// <summary>
        /// Same pattern as TotalCertificates, applied to the in-range count.
        /// </summary>
        public Int32? InRangeCertificates
        {
            get { return Entity != null ? Entity.InRangeCertificates : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.InRangeCertificates, value))
                {
                    Entity.InRangeCertificates = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.InRangeCertificates);
            }
        }

        #endregion

        #region TotalRecords

        /// <summary>
        /// Same pattern as TotalCertificates; it is stored and compared independently of the
        /// certificate counts above.
        /// </summary>
        public Int32? TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.TotalRecords, value))
                {
                    Entity.TotalRecords = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.TotalRecords);
            }
        }

        #endregion

        /// <summary>
        /// Tells the listeners in this navigation context that this summary item changed.
        /// </summary>
        public void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            // When there is no navigation context, the message is still sent, but with an empty
            // string as its context ID.
            Messenger.Default.Send(new EntityChangedMessage<CertificateSummaryItemViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }
    }
}
