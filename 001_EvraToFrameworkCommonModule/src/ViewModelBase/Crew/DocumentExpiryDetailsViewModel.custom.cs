using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// ViewModel class representing DocumentExpiryDetails.
    /// </summary>
    public partial class DocumentExpiryDetailsViewModel : BaseEntityWrapper<DocumentExpiryDetails>
    {
        /// <summary>
        /// Gets Crew Full Name.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // Blank name parts are dropped, so a surname alone shows without a trailing comma,
                // and an empty string results when both are blank.
                return string.Join(", ", new[] { CrewSurName, CrewForeName }.Where(x => !string.IsNullOrWhiteSpace(x)));
            }
        }

        private int _serialNumber;

        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;

        /// <summary>
        /// Days Till Expiry.
        /// </summary>
        public int? DaysTillExpiry
        {
            get
            {
                // Only the date part of the expiry is used, so the time of day never shifts the
                // count; for example, tomorrow at 23:00 gives 1. Past expiries give negative
                // values.
                return CrdExpiryDate.HasValue ? (int)(CrdExpiryDate.Value.Date - DateTime.Today).TotalDays : default(int?);
            }
        }

        public System.Nullable<System.DateTime> ExpiryDate
        {
            get
            {
                return CrdExpiryDate == null ? default(System.Nullable<System.DateTime>) : CrdExpiryDate.Value.Date;
            }
        }

        public System.Nullable<System.DateTime> IssuedDate
        {
            get
            {
                return CrdIssuedDate == null ? default(System.Nullable<System.DateTime>) : CrdIssuedDate.Value.Date;
            }

        }

        private RelayCommand<string> _getPlanningStatusCommand;
        /// <summary>
        /// Get planning status command
        /// </summary>
        public RelayCommand<string> GetPlanningStatusCommand
        {
            get
            {
                // The command is created on first use and dropped in Cleanup, so a later access
                // after cleanup builds a new one.
                return _getPlanningStatusCommand ??
                    (_getPlanningStatusCommand = new RelayCommand<string>(GetPlanningStatus));
            }
        }

        private async void GetPlanningStatus(string crewId)
        {
            // The previous request's token is released before a new one is created, so a newer
            // call supersedes a pending load.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // A fresh list is assigned before the await so the busy indicator attaches to the list
            // the view shows for this request.
            CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();
            List<Contracts.Custom.Crew.CrewPlanningPreview> data = null;

            CrewPlanningPreviewList.AddIsBusy();

            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetPlanningDetailsByCrewId(crewId, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                // Cleanup can null the list while the await is pending, so the busy flag is
                // removed only if a list still exists.
                if (CrewPlanningPreviewList != null)
                {
                    CrewPlanningPreviewList.RemoveIsBusy();
                }
            }

            // Now that all the async calls are complete, we jump back on the UI thread.
            if (data != null && data.Any())
            {
                // The results replace the busy list with a new collection; each preview is built
                // with its dirty tracking set to false.
                CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>((from x in data
                                                                                                            select new CrewPlanningPreviewViewModel(x, NavigationContext, false)).ToList());
            }
            else
            {
                // An empty or cancelled result clears the list built at the start.
                CrewPlanningPreviewList.Reset();
            }
        }

        /// <summary>
        /// The command and preview list are released before the base cleanup, and the list is
        /// cleaned before its reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            _getPlanningStatusCommand = null;
            if (_crewPlanningPreviewList != null)
            {
                _crewPlanningPreviewList.Cleanup();
                _crewPlanningPreviewList = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Get or sets set start date.
        /// </summary>
        public System.Nullable<System.DateTime> SetStartDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.SetStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }
        /// <summary>
        /// Get or sets set end date.
        /// </summary>
        public System.Nullable<System.DateTime> SetEndDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.SetEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetEndDate, value))
                    {
                        Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetEndDate);
                }
            }
        }
        /// <summary>
        /// Get or sets planned start date.
        /// </summary>
        public System.Nullable<System.DateTime> PlannedStartDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.PlannedStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedStartDate, value))
                    {
                        Entity.PlannedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedStartDate);
                }
            }
        }
        /// <summary>
        /// Get or sets number of planned records.
        /// </summary>
        public int? NumberofPlannedRecords
        {
            get
            {
                return Entity == null ? default(int?) : Entity.NumberofPlannedRecords;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberofPlannedRecords, value))
                    {
                        Entity.NumberofPlannedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberofPlannedRecords);
                }
            }
        }
        public System.Nullable<System.DateTime> CrdIssuedDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.CrdIssuedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrdIssuedDate, value))
                    {
                        Entity.CrdIssuedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdIssuedDate);
                }
            }
        }
        public System.Nullable<System.DateTime> CrdExpiryDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.CrdExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrdExpiryDate, value))
                    {
                        Entity.CrdExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdExpiryDate);
                }
            }
        }
        public int? WarningDays
        {
            get
            {
                return Entity == null ? default(int?) : Entity.WarningDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WarningDays, value))
                    {
                        Entity.WarningDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarningDays);
                }
            }
        }

        partial void OnInitialised()
        {
            // Raise Property Changed on Crew Full Name
            RaisePropertyChanged(() => CrewFullName);
            // DaysTillExpiry and ExpiryDate are computed from CrdExpiryDate and have no setters,
            // so they are raised here to refresh bindings once the entity is loaded.
            RaisePropertyChanged(() => DaysTillExpiry);
            RaisePropertyChanged(() => ExpiryDate);

            // An empty card number is stored as null so blank and missing values are treated the
            // same.
            if (CrdNumber == "")
            {
                CrdNumber = null;
            }
        }
    }
}
