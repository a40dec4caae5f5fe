/*
 * Wraps a linked break-in-passage detail entity for data binding. The date and distance properties
 * write through to the wrapped entity, mark it dirty only when the value really changes, and raise
 * a change notification on every set while an entity is present. OnInitialised builds a child view
 * model for a linked defect and a collection of passage attributes, and records whether a defect
 * or a component is linked. Two lazily created commands open the related noon report in view mode
 * or the component editor, using identifiers read from this wrapper.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using LinkedDefectWorkOrderDetail = EvraTo.Contracts.Custom.Common.LinkedDefectWorkOrderDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinketalteFenBreakInPassageDetailViewModel : BaseEntityWrapper<LinketalteFenBreakInPassageDetail>
    {
        public Action OnDeletedChanged;
        public Action<bool> OnVoyageBreakInPassageUnmapped;

        /// <summary>
        /// With no entity the setter does nothing at all, not even a notification. Setting the same
        /// value again raises PropertyChanged but does not call AddConditionalIsDirty.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity?.FromDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity?.ToDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares the boxed nullable values, so null against null
                    // counts as equal and does not mark the entity dirty.
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public float? OutDistance
        {
            get
            {
                return Entity?.OutDistance;
            }

            set
            {
                if (this.Entity != null)
                {
                    // A change from 12.5 to 12.5 leaves the dirty state alone, while 12.5 to null
                    // marks it dirty.
                    if (!Object.Equals(this.Entity.OutDistance, value))
                    {
                        this.Entity.OutDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OutDistance);
                }
            }
        }

        /// <summary>
        /// Notifies HasDefectLinked and HasComponentLinked directly because the setup writes their
        /// backing fields rather than their properties.
        /// </summary>
        private void OnInitialised()
        {
            if (LinkedDefectWorkOrderDetail != null)
            {
                LinkedDefectDetail = new LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail, NavigationContext);
                // The vessel id is copied onto the child after it is built, so the child holds
                // this wrapper's VesId as it was at that moment.
                LinkedDefectDetail.VesselId = this.VesId;
                this._hasDefectLinked = true;
            }
            else
            {
                this._hasDefectLinked = false;
            }
            this.RaisePropertyChanged(() => this.HasDefectLinked);

            // The attribute collection is replaced only when the entity has at least one
            // attribute. For a null or empty list, any earlier collection is kept.
            if (Entity != null && Entity.Attributes != null && Entity.Attributes.Any())
            {
                BreakInPassageAttributes = new SpecialisedObservableCollection<POSSeaBreakAttributeData>(NavigationContext, Entity.Attributes);
            }

            // A PtrId that is null, empty or only spaces counts as no component linked.
            _hasComponentLinked = !string.IsNullOrWhiteSpace(this.PtrId);
            this.RaisePropertyChanged(() => this.HasComponentLinked);
        }


        private LinkedDefectWorkOrderDetailViewModel _linkedDefectDetail;

        private SpecialisedObservableCollection<POSSeaBreakAttributeData> _breakInPassageAttributes;
        private bool _hasComponentLinked;
        private bool _hasDefectLinked;
        private bool _isDeleted;
        private string _associationTypeId;
        private bool _isFinalDelete;

        private RelayCommand _navigateToViewNoonReportCommand;
        private RelayCommand _navigateToViewComponentCommand;
        public RelayCommand NavigateToViewNoonReportCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards, so bindings share one command.
                return _navigateToViewNoonReportCommand ?? (_navigateToViewNoonReportCommand = new RelayCommand(NavigateToViewNoonReport));
            }
        }

        public RelayCommand NavigateToViewComponentCommand
        {
            get
            {
                return _navigateToViewComponentCommand ?? (_navigateToViewComponentCommand = new RelayCommand(NavigateToViewComponent));
            }
        }

        private void NavigateToViewNoonReport()
        {
            // PosId fills both the parameter's PosId and the activity's ActivityId. The activity
            // type is fixed to the D value of SeaPassageActivityType.
            VoyageListParameter i = new VoyageListParameter()
            {
                VesselId = this.VesId,
                PosId = this.PosId,
                SpaId = this.SpaId,
                VoyageActivity = new VoyageActivityReport { ActivityId = this.PosId },
                PlaId = EnumsHelper.GetKeyValue(SeaPassageActivityType.D),
                IsViewMode = true
            };

            this.VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(this.NavigationContext, i);
        }

        private void NavigateToViewComponent()
        {

            UserMenuItem parameter = new UserMenuItem()
            {
                Identifier = this.VesId
            };

            // The vessel is passed through the menu item's Identifier, and the record and
            // component ids come from this wrapper.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, this.PgrId, this.PtrId, null, parameter, null,  true, false,false, null, false);
        }

    }
}
