/*
 * Wraps an EUMRVDashboardResponse entity for data binding and adds two crew names that are looked
 * up on demand. Each entity property reads from and writes to the wrapped entity, marks the
 * wrapper dirty only when the value really changes, and raises a change notification.
 * VesselMasterCommand calls the vessel service with the current VesselId and fills
 * VesselMasterName and ChiefEnggName, which live only on the wrapper and never on the entity.
 * VesselId must be set before the command runs, or both names end up null.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EUMRVDashboardResponseViewModel : BaseEntityWrapper<EUMRVDashboardResponse>
    {
        #region Commands

        /// <summary>
        /// Created on first access to VesselMasterCommand, so each wrapper builds one command and
        /// every binding gets that same instance.
        /// </summary>
        private RelayCommand _vesselMasterCommand;

        public RelayCommand VesselMasterCommand
        {
            get
            {
                if (_vesselMasterCommand == null)
                    _vesselMasterCommand = new RelayCommand(GetVesselMaster);
                return _vesselMasterCommand;
            }
        }

        /// <summary>
        /// Marks the wrapper busy, fetches the senior officers for VesselId, and then sets both
        /// crew names from the result or clears them.
        /// </summary>
        private async void GetVesselMaster()
        {
            AddIsBusy();
            // Any token from an earlier run is released before a new one is made, and only the new
            // token goes to the service call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A null or blank VesselId skips the call, so seniorOfficer stays null and both
                // names are cleared below.
                if (!String.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call finishes, is cancelled or throws, so the busy mark added
                // above is always removed.
                RemoveIsBusy();
            }

            // A cancelled call is swallowed above and leaves seniorOfficer null, so it ends up in
            // the clearing branch like an empty list.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Officers are matched by rank key, and FirstOrDefault takes the first match in
                // list order or null if none matches. For a list of [Master "A", ChiefEngg "B"],
                // VesselMasterName becomes "A" and ChiefEnggName becomes "B".
                this.VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                this.ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngg.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                this.VesselMasterName = null;
                this.ChiefEnggName = null;
            }
        }

        #endregion
        #region Properties

        private bool _isSelected;

        private string _vesselMasterName;

        private string _chiefEnggName;

        private int _vesselAge;

        #endregion

        #region Entity Properties

        /// <summary>
        /// With no entity the getter returns null and the setter does nothing, not even notify.
        /// With an entity, a value equal by Object.Equals is not marked dirty but still raises a
        /// notification. The other entity properties below follow the same pattern.
        /// </summary>
        public String VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public String VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public String VesselDescription
        {
            get { return Entity == null ? null : Entity.VesselDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        public DateTime? VesselBuiltDate
        {
            // With no entity this returns null, since that is the default of a nullable date.
            get { return Entity == null ? default(DateTime?) : Entity.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        public Boolean IsNextPositionAvailable
        {
            // Returns false when no entity is wrapped.
            get { return Entity == null ? default(Boolean) : Entity.IsNextPositionAvailable; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        public DateTime? LastEumrvReportDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastEumrvReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastEumrvReportDate, value))
                    {
                        Entity.LastEumrvReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastEumrvReportDate);
                }
            }
        }

        /// <summary>
        /// Returns 0 when no entity is wrapped.
        /// </summary>
        public Int32 RowNumber
        {
            get { return Entity == null ? default(Int32) : Entity.RowNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RowNumber);
                }
            }
        }

        #endregion

        /// <summary>
        /// Backed by a wrapper field and not the entity, so setting it never marks the wrapper
        /// dirty. It notifies on every set, even when the value is unchanged.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// The entity and navigation context go straight to the base wrapper, and no field is set
        /// here.
        /// </summary>
        public EUMRVDashboardResponseViewModel(EUMRVDashboardResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
