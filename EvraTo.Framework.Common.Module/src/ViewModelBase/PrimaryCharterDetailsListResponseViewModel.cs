/*
 * Wraps a PrimaryCharterDetailsListResponse row for data binding. Each entity-backed property
 * reads through to the wrapped Entity and writes back only when Entity is non-null, calling
 * AddConditionalIsDirty on a real change and raising a change notification. Two lazily built
 * commands open voyage-reporting screens through VMService.ModuleNavigationService. One opens the
 * current charter; the other opens the vessel's voyage list, filtered around the current voyage
 * activity. Saving is delegated from ExecuteSave to the maintainer data service, and private
 * helpers define the required-field rules, derive RemainingMonths from EndDate and build an office
 * label from the current charter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail;
using EvraTo.Contracts.Custom.UserMangement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PrimaryCharterDetailsListResponseViewModel : BaseEntityWrapper<PrimaryCharterDetailsListResponse>
    {
        /// <summary>
        /// Backing field for ViewCharterDetailsCommand, created on first access and then reused so
        /// bindings always see the same command instance.
        /// </summary>
        private RelayCommand _viewCharterDetailsCommand;
        /// <summary>
        /// Backing field for NavigateVoyageReportingCommand, filled lazily the same way.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        /// <summary>
        /// Every entity-backed property below follows one pattern: the getter yields null when
        /// there is no Entity, and the setter does nothing at all in that case, so the assignment
        /// is silently dropped.
        /// </summary>
        public string VPC_ID
        {
            get { return Entity?.VPC_ID; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change writes the entity and calls AddConditionalIsDirty;
                    // assigning the same value skips both but still raises the notification below.
                    if (!Equals(Entity.VPC_ID, value))
                    {
                        Entity.VPC_ID = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever Entity exists, even when the value was unchanged, so bound
                    // controls re-read the property after every assignment.
                    RaisePropertyChanged(() => VPC_ID);
                }
            }
        }
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string PrimaryCharterId
        {
            get { return Entity?.PrimaryCharterId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryCharterId, value))
                    {
                        Entity.PrimaryCharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryCharterId);
                }
            }
        }
        public string PrimaryCharterName
        {
            get { return Entity?.PrimaryCharterName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryCharterName, value))
                    {
                        Entity.PrimaryCharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryCharterName);
                }
            }
        }
        public string OfficeDOCId
        {
            get { return Entity?.OfficeDOCId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeDOCId, value))
                    {
                        Entity.OfficeDOCId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeDOCId);
                }
            }
        }
        public string OfficeDOCName
        {
            get { return Entity?.OfficeDOCName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeDOCName, value))
                    {
                        Entity.OfficeDOCName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeDOCName);
                }
            }
        }
        public string ClientId
        {
            get { return Entity?.ClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public string ClientName
        {
            get { return Entity?.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        /// <summary>
        /// For nullable dates, object.Equals compares the boxed values, so null to null counts as
        /// unchanged and null to any date counts as a change.
        /// </summary>
        public DateTime? CommenceDate
        {
            get { return Entity?.CommenceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CommenceDate, value))
                    {
                        Entity.CommenceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommenceDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // The change check gates the dirty call and the OnEndDateChanged hook alike,
                    // so re-assigning the same end date triggers neither.
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new date and after
                        // AddConditionalIsDirty, but before the notification for EndDate is
                        // raised.
                        OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        public string TcTypeId
        {
            get { return Entity?.TcTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TcTypeId, value))
                    {
                        Entity.TcTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcTypeId);
                }
            }
        }
        public string TcTypeName
        {
            get { return Entity?.TcTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TcTypeName, value))
                    {
                        Entity.TcTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcTypeName);
                }
            }
        }
        public string CurrentPosId
        {
            get { return Entity?.CurrentPosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentPosId, value))
                    {
                        Entity.CurrentPosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentPosId);
                }
            }
        }
        public string CurrentCharterId
        {
            get { return Entity?.CurrentCharterId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentCharterId, value))
                    {
                        Entity.CurrentCharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentCharterId);
                }
            }
        }
        public string CurrentCharterName
        {
            get { return Entity?.CurrentCharterName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentCharterName, value))
                    {
                        Entity.CurrentCharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentCharterName);
                }
            }
        }
        public string CurrentCharterRefNo
        {
            get { return Entity?.CurrentCharterRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentCharterRefNo, value))
                    {
                        Entity.CurrentCharterRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentCharterRefNo);
                }
            }
        }
        public DateTime? CurrentCharterStartDate
        {
            get { return Entity?.CurrentCharterStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentCharterStartDate, value))
                    {
                        Entity.CurrentCharterStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentCharterStartDate);
                }
            }
        }
        public DateTime? CurrentCharterEndDate
        {
            get { return Entity?.CurrentCharterEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentCharterEndDate, value))
                    {
                        Entity.CurrentCharterEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentCharterEndDate);
                }
            }
        }
        /// <summary>
        /// Stored as text rather than a number; SetRemainingMonths writes it as a whole-month
        /// count, which may be negative.
        /// </summary>
        public string RemainingMonths
        {
            get { return Entity?.RemainingMonths; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingMonths, value))
                    {
                        Entity.RemainingMonths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingMonths);
                }
            }
        }
        public DateTime? CurrentVoyageActivityStartDate
        {
            get { return Entity?.CurrentVoyageActivityStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentVoyageActivityStartDate, value))
                    {
                        Entity.CurrentVoyageActivityStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentVoyageActivityStartDate);
                }
            }
        }
        public DateTime? CurrentVoyageActivityEndDate
        {
            get { return Entity?.CurrentVoyageActivityEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentVoyageActivityEndDate, value))
                    {
                        Entity.CurrentVoyageActivityEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentVoyageActivityEndDate);
                }
            }
        }
        /// <summary>
        /// Unlike the reference-typed properties, the getter falls back to 0 rather than null when
        /// there is no Entity.
        /// </summary>
        public int RowNumber
        {
            get { return (Entity != null ? Entity.RowNumber : 0); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }
        /// <summary>
        /// Passes a freshly created, empty PrimaryCharterDetailsListResponse to the base class as
        /// the wrapped entity, together with the context and the caller's isStartMarkingDirty flag;
        /// OnInitialised runs once the base constructor has finished.
        /// </summary>
        public PrimaryCharterDetailsListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PrimaryCharterDetailsListResponse(), context, true, isStartMarkingDirty, true)
        {            
            OnInitialised();
        }
        /// <summary>
        /// True only when CurrentCharterId has visible text; null, empty and whitespace-only ids
        /// all count as no charter.
        /// </summary>
        public bool IsCharterPresent
        {
            get
            {
                // Evaluated on every read rather than stored, so it always reflects the entity's
                // current CurrentCharterId.
                return (!string.IsNullOrWhiteSpace(CurrentCharterId));
            }
        }
        /// <summary>
        /// Runs ViewCharterDetails; the command is built on first access and then cached.
        /// </summary>
        public RelayCommand ViewCharterDetailsCommand
        {
            get { return _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails)); }
        }
        /// <summary>
        /// Runs NavigateToVoyageReporting; the command is built on first access and then cached.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateToVoyageReporting)); }
        }

        /// <summary>
        /// Save hook for the base class: the whole wrapped entity and the cancellation token go to
        /// SavePrimaryCharterDetails, and its update response is returned unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<PrimaryCharterDetailsListResponse>> ExecuteSave(PrimaryCharterDetailsListResponse entity, CancellationToken token)
        {
            return await VMService.DataService.MaintainerService.SavePrimaryCharterDetails(entity, token);
        }

        /// <summary>
        /// Builds an office label from the current charter. Without a charter id it returns "No
        /// Charter". With one, it returns CurrentCharterRefNo, or an empty string when the
        /// reference number is blank.
        /// </summary>
        private string GetOfficeName()
        {
            if (string.IsNullOrWhiteSpace(CurrentCharterId))
            {
                return "No Charter";
            }
            else
            {
                // Starting from string.Empty means a charter with no reference number yields ""
                // rather than null.
                string officeName = string.Empty;
                if(!string.IsNullOrWhiteSpace(CurrentCharterRefNo))
                {
                    officeName += CurrentCharterRefNo;
                }
                return officeName;
            }
        }

        /// <summary>
        /// Opens the charter add/edit view for this row's vessel and current charter, also passing
        /// this wrapper's ID and a false flag; it makes no check of its own that a current charter
        /// exists.
        /// </summary>
        private void ViewCharterDetails()
        {
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, CurrentCharterId, this.ID, false);
        }
        /// <summary>
        /// Derives RemainingMonths from calendar months alone, ignoring days. For an end date in
        /// March of next year and a current month of November, it computes (12 + 3) - 11 = 4. An
        /// end date earlier this month gives 0, and past months give negative counts.
        /// </summary>
        private void SetRemainingMonths()
        {
            // With no end date or no entity, RemainingMonths keeps whatever value it had.
            if (EndDate.HasValue && Entity != null)
            {
                var currentDateTime = DateTime.Now;
                // Converting each date to a month index (year * 12 + month) makes the subtraction
                // cross year boundaries without special cases.
                int monthsApart = (EndDate.Value.Year * 12 + EndDate.Value.Month) - (currentDateTime.Year * 12 + currentDateTime.Month);
                // Writes the entity field directly rather than through the RemainingMonths setter,
                // so AddConditionalIsDirty is not called for this derived value; only the
                // notification is raised.
                Entity.RemainingMonths = Convert.ToString(monthsApart);
                RaisePropertyChanged(() => RemainingMonths);
            }
        }
        /// <summary>
        /// Registers one rule per required field. Each rule returns a message when its field is
        /// missing and string.Empty when it passes; whitespace-only ids count as missing.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => VesId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesId))
                {
                    return "Vessel cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => PrimaryCharterId, () =>
            {
                if (string.IsNullOrWhiteSpace(PrimaryCharterId))
                {
                    return "Energy major cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => ClientId, () =>
            {
                if (string.IsNullOrWhiteSpace(ClientId))
                {
                    return "Client cannot be blank";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => OfficeDOCId, () =>
            {
                if (string.IsNullOrWhiteSpace(OfficeDOCId))
                {
                    return "Office DOC holder cannot be blank.";
                }
                return string.Empty;
            });
            // A date rule only checks that a value is present, since nullable dates have no blank
            // text.
            AddPropertyValidation(() => CommenceDate, () =>
            {
                if (!CommenceDate.HasValue)
                {
                    return "Commence date cannot be blank.";
                }
                return string.Empty;
            });
            // EndDate gets two checks in order: missing comes first, then ordering against
            // CommenceDate.
            AddPropertyValidation(() => EndDate, () =>
            {
                if (!EndDate.HasValue)
                {
                    return "Expiry date cannot be blank.";
                }
                else if (EndDate.HasValue && CommenceDate.HasValue && EndDate.Value < CommenceDate.Value)
                {
                    // The comparison is strict and includes the time of day, so an end date equal
                    // to the commence date passes, while an end date earlier on the same day
                    // fails. When CommenceDate is missing, only its own rule reports an error.
                    return "Expiry date cannot be less than commence date. ";
                }
                return string.Empty;
            });
        }
        /// <summary>
        /// Opens the voyage list for the current position and vessel. If either CurrentPosId or
        /// VesId is blank, the method does nothing and gives no feedback.
        /// </summary>
        private void NavigateToVoyageReporting()
        {
            if (!string.IsNullOrWhiteSpace(CurrentPosId) && !string.IsNullOrWhiteSpace(VesId))
            {
                var navigation = VMService.ModuleNavigationService.VoyageReporting;
                // The filter window pads the current voyage activity by one month on each side. It
                // runs from the start date minus a month to the end date plus a month. When there
                // is no end date, the window closes a month after the start; when there is no
                // start date, the lower bound is null. Taking .Date first drops the time, so a
                // start at 10:30 on the 15th becomes midnight on the 15th of the previous month.
                // AddMonths clamps to the shorter month, so going back a month from the 31st of a
                // month that follows a 30-day month lands on the 30th.
                navigation.NavigateStart(new VoyageListParameter()
                {
                    FilterStartDate = CurrentVoyageActivityStartDate.HasValue ? CurrentVoyageActivityStartDate.Value.Date.AddMonths(-1) : null
                    ,
                    FilterEndDate = CurrentVoyageActivityEndDate.HasValue ? CurrentVoyageActivityEndDate.Value.Date.AddMonths(1) : (CurrentVoyageActivityStartDate.HasValue ? CurrentVoyageActivityStartDate.Value.Date.AddMonths(1) : null)
                    ,
                    VesselDetail = new VesselPreview() { Id = VesId, Name = this.VesselName }
                    ,
                    VesselId = VesId,
                    PosId = CurrentPosId,
                    ChtId = CurrentCharterId,
                    IsAutoOpenCharterView = true
                });
            }            
        }
        /// <summary>
        /// Partial hook declared without a body here; EndDate's setter calls it only when the
        /// stored end date actually changes.
        /// </summary>
        partial void OnEndDateChanged();
    }
}
