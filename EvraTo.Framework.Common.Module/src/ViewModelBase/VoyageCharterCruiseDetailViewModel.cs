/*
 * Exposes one charter cruise record to a view. Each entity-backed property reads from and writes
 * to the wrapped entity, calls AddConditionalIsDirty only when the value really changes, and
 * raises a change notification. The constructor runs OnInitialised once, which derives HasCPDates,
 * HasOrders and the charter's validity from the loaded values. SetOverlappedValue takes another
 * charter's dates and ORs the result into IsCharterOverlapped, then recomputes IsValidCharter, so
 * validity depends on both the crew count and every overlap check made so far. The two commands
 * open the attachment popup or the project order view, using data taken from these properties.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageCharterCruiseDetailViewModel : BaseEntityWrapper<VoyageCharterCruiseDetail>
    {
        /// <summary>
        /// These two flags are set only in OnInitialised, so later changes to OrderCount or the CP
        /// dates through their setters leave them as they were.
        /// </summary>
        private bool _hasOrders;
        private bool _hasCPDates;
        /// <summary>
        /// Held on the view model rather than on Entity, so it stays null until the VesselId
        /// property is assigned; both commands pass it on.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Written by SetOverlappedValue and by the IsCharterOverlapped setter; only that setter
        /// can turn it back to false.
        /// </summary>
        private bool _isCharterOverlapped;
        private bool _isPassengerVessel;
        private bool _isOffShoreVessel;

        /// <summary>
        /// Every entity-backed property follows this pattern. With no Entity, the getter returns
        /// null and the setter drops the value without any notification. With an Entity, an
        /// unchanged value still raises PropertyChanged but skips AddConditionalIsDirty.
        /// </summary>
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals handles null on either side, so setting null over null
                    // counts as no change.
                    if (!Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }

        public string Company
        {
            get { return Entity != null ? Entity.Company : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public string ChtChartererRef
        {
            get { return Entity != null ? Entity.ChtChartererRef : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtChartererRef, value))
                    {
                        Entity.ChtChartererRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtChartererRef);
                }
            }
        }

        public string CharterType
        {
            get { return Entity != null ? Entity.CharterType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterType);
                }
            }
        }

        /// <summary>
        /// StartDate and EndDate feed SetOverlappedValue and both navigation parameters, but
        /// changing them here reruns no overlap check.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // A boxed DateTime is compared by ticks only, so two values that differ only
                    // in Kind count as equal and the stored one is kept.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public int? NumberOfPassengers
        {
            get => Entity?.NumberOfPassengers;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfPassengers, value))
                    {
                        Entity.NumberOfPassengers = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfPassengers);
                }
            }
        }

        /// <summary>
        /// NumberOfCrew affects IsValidCharter only when SetCharterValidity runs, which happens at
        /// construction or in SetOverlappedValue, not from this setter.
        /// </summary>
        public int? NumberOfCrew
        {
            get => Entity?.NumberOfCrew;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfCrew, value))
                    {
                        Entity.NumberOfCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfCrew);
                }
            }
        }

        public int? AttachmentCount
        {
            get => Entity?.AttachmentCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// Read once, in OnInitialised, to derive HasOrders.
        /// </summary>
        public int? OrderCount
        {
            get => Entity?.OrderCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCount, value))
                    {
                        Entity.OrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderCount);
                }
            }
        }

        public int? NumberOfProjectCrew
        {
            get => Entity?.NumberOfProjectCrew;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfProjectCrew, value))
                    {
                        Entity.NumberOfProjectCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfProjectCrew);
                }
            }
        }

        public DateTime? CPEndDate
        {
            get => Entity?.CPEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CPEndDate, value))
                    {
                        Entity.CPEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CPEndDate);
                }
            }
        }

        public DateTime? CPStartDate
        {
            get => Entity?.CPStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CPStartDate, value))
                    {
                        Entity.CPStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CPStartDate);
                }
            }
        }

        /// <summary>
        /// Example: a null OrderCount gives GetValueOrDefault 0, so HasOrders is false. A
        /// CPStartDate with a null CPEndDate still gives HasCPDates true. No overlap check has run
        /// yet, so validity here rests on NumberOfCrew alone.
        /// </summary>
        private void OnInitialised()
        {
            HasCPDates = CPEndDate != null || CPStartDate != null;
            HasOrders = OrderCount.GetValueOrDefault() > 0;

            SetCharterValidity();
        }
        
        /// <summary>
        /// Both commands are created on first read and then cached. Because they are built from an
        /// action only, they can always execute.
        /// </summary>
        RelayCommand _viewDocumentCommand;
        RelayCommand _viewProjectOrderCommand;

        public RelayCommand ViewDocumentCommand
        {
            get { return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(ViewDocument)); }
        }
        public RelayCommand ViewProjectOrderCommand
        {
            get { return _viewProjectOrderCommand ?? (_viewProjectOrderCommand = new RelayCommand(ViewProjectOrder)); }
        }

        /// <summary>
        /// A valid charter needs NumberOfCrew above zero and no overlap; a crew count that is null,
        /// 0 or negative gives false. The field is written directly because IsValidCharter has no
        /// setter, so the notification is raised by hand.
        /// </summary>
        private void SetCharterValidity()
        {
            _isValidCharter = NumberOfCrew != null && NumberOfCrew > 0 && !_isCharterOverlapped;
            RaisePropertyChanged(() => IsValidCharter);
        }

        /// <summary>
        /// Both bounds are inclusive, so touching ranges count as overlapping: a charter ending on
        /// day 12 overlaps another starting on day 12.
        /// </summary>
        private bool IsBetween(DateTime sourceDate, DateTime startDate, DateTime endDate)
        {
            return (sourceDate >= startDate && sourceDate <= endDate);
        }

        /// <summary>
        /// A null end date means open-ended. Example: this charter runs day 10 to 20 and the other
        /// runs day 5 to 12. The open-ended branches do not apply, and StartDate 10 lies in 5..12,
        /// so the charters overlap. If this charter runs day 1 to 10 and the other starts on day 12
        /// with no end, then 10 &gt;= 12 fails and no branch matches, so the earlier flag is kept.
        /// </summary>
        public void SetOverlappedValue(DateTime? otherCharterStartDate, DateTime? otherCharterEndDate)
        {
            bool isOverlapped = false;
            // This charter has an end and the other is open-ended: they overlap whenever the other
            // starts on or before this end, whatever this charter's start is.
            if (EndDate != null && otherCharterStartDate != null && EndDate.Value >= otherCharterStartDate && otherCharterEndDate == null)
            {
                isOverlapped = true;
            }
            else if (StartDate != null && EndDate == null && otherCharterStartDate != null && otherCharterEndDate == null)
            {
                // Both charters are open-ended and both have a start, so they count as overlapping
                // whichever starts first.
                isOverlapped = true;
            }
            else if (otherCharterStartDate != null && otherCharterEndDate != null)
            {
                // From here the other charter has both dates; the first two checks catch this
                // charter's start or end falling inside the other's range.
                if (StartDate != null && IsBetween(StartDate.Value, otherCharterStartDate.Value, otherCharterEndDate.Value))
                {
                    isOverlapped = true;
                }
                else if (EndDate != null && IsBetween(EndDate.Value, otherCharterStartDate.Value, otherCharterEndDate.Value))
                {
                    isOverlapped = true;
                }
                else if (StartDate != null && EndDate != null && (IsBetween(otherCharterStartDate.Value, StartDate.Value, EndDate.Value) &&
                   IsBetween(otherCharterEndDate.Value, StartDate.Value, EndDate.Value)))
                {
                    // The other charter lies wholly inside this one, a case the two endpoint
                    // checks above would miss.
                    isOverlapped = true;
                }
                else if (StartDate != null && EndDate == null && otherCharterStartDate != null && StartDate.Value <= otherCharterStartDate.Value)
                {
                    // This charter is open-ended and starts on or before the other, so it runs
                    // through the other's range. An open-ended charter starting inside the other's
                    // range is already caught by the StartDate check.
                    isOverlapped = true;
                }
            }

            // ORing with the field keeps an overlap found in an earlier call, so repeated calls
            // for several other charters accumulate.
            IsCharterOverlapped = isOverlapped || _isCharterOverlapped;
            // Needed because the IsCharterOverlapped setter does not refresh IsValidCharter.
            SetCharterValidity();
        }

        void ViewDocument()
        {
            // StartDate is sent as both CreatedDate and DeliveryDate, EndDate as ReDeliveryDate,
            // and the entity's ID as ParentId.
            var attachmentParameter = new VoyageAttachmentParameter
            {
                CharterId = ChtId,
                VesselId = VesselId,
                CharterName = (Company != null ? Company : null),
                VoyageNo = ChtChartererRef,
                CreatedDate = StartDate,
                DeliveryDate = StartDate,
                ReDeliveryDate = EndDate,
                Type = CharterType,
                ParentId = ID,
                IsFromCharterCruise = true,
            };
            base.VMService.ModuleNavigationService.VoyageReporting.NavigateAttachmentsPopupView(base.NavigationContext, attachmentParameter);
        }

        /// <summary>
        /// Opens the project order view for this charter, from its start date.
        /// </summary>
        void ViewProjectOrder()
        {
            // Passes the VesselId held on this view model and the wrapped entity's ID.
            base.VMService.ModuleNavigationService.VoyageReporting.NavigateEditProjectOrderView(base.NavigationContext, VesselId, ID, null, StartDate);
        }

        /// <summary>
        /// These plain setters raise PropertyChanged on every assignment, even an unchanged one,
        /// and never call AddConditionalIsDirty.
        /// </summary>
        public bool HasOrders
        {
            get { return _hasOrders; }
            set
            {
                _hasOrders = value;
                RaisePropertyChanged(() => HasOrders);
            }
        }

        public bool HasCPDates
        {
            get { return _hasCPDates; }
            set
            {
                _hasCPDates = value;
                RaisePropertyChanged(() => HasCPDates);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Assigning here leaves IsValidCharter as it was until SetCharterValidity runs again.
        /// </summary>
        public bool IsCharterOverlapped
        {
            get { return _isCharterOverlapped; }
            set
            {
                _isCharterOverlapped = value;
                RaisePropertyChanged(() => IsCharterOverlapped);
            }
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so it reads the entity passed in. With a
        /// null Entity, every property reads null, HasCPDates and HasOrders are false, and the
        /// charter is invalid.
        /// </summary>
        public VoyageCharterCruiseDetailViewModel(VoyageCharterCruiseDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        private bool _isValidCharter;

        /// <summary>
        /// True when the charter has crew and does not overlap another charter.
        /// </summary>
        public bool IsValidCharter
        {
            get { return _isValidCharter; }
        }
    }
}
