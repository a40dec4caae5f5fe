/*
 * Wraps a DrillCampaignDashboardResponse for one vessel. The vessel fields read and write through
 * to the wrapped Entity, while the summary collections, vessel age and officer names live only in
 * this view model. OnInitialised creates two empty summary collections and computes VesselAge once
 * from VesselBuiltDate. The master and chief engineer names are fetched on demand when
 * VesselMasterCommand runs, and a flag stops further fetches once one has completed. Cleanup
 * releases both collections before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.DrillsAndCampaigns;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignDashboardResponseViewModel : BaseEntityWrapper<DrillCampaignDashboardResponse>
    {
        /// <summary>
        /// Set only after GetVesselSeniorOfficer returns, so a blank VesselId or a cancelled
        /// request leaves it false and the next command run tries again.
        /// </summary>
        private bool _isVesselMasterDetailsLoaded = false;

        private bool _isSelected;
        private bool _isCategoryPieChartDataVisible;

        private SpecialisedObservableCollection<DrillCampaignSummaryDetail> _categorySummaryList;

        private bool _isStatusPieChartDataVisible;

        private SpecialisedObservableCollection<DrillCampaignSummaryDetail> _statusSummaryList;

        private double _vesselAge;

        private string _vesselMasterName;

        private string _chiefEnggName;

        private RelayCommand _vesselMasterCommand;
        /// <summary>
        /// Created lazily on first read and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public RelayCommand VesselMasterCommand
        {
            get
            {
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        /// <summary>
        /// The master's name is loaded the first time the callout asks for it.
        /// </summary>
        private void GetVesselMaster()
        {
            if (!_isVesselMasterDetailsLoaded)
            {
                // The task is discarded, so the command returns at once and the names appear later
                // through their PropertyChanged notifications.
                _ = SetVesselMasterAsync();
            }
        }

        private async Task SetVesselMasterAsync()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Swaps in a fresh cancellation token before each request, replacing the one any
                // earlier run was using.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                System.Collections.Generic.List<OnboardSeniorOfficer> seniorOfficers = null;
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so busy tracking is
                // undone whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    seniorOfficers = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    _isVesselMasterDetailsLoaded = true;
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // With a null or empty result, including after cancellation, the existing names
                // are kept. Otherwise each name comes from the first officer whose Rank equals the
                // key value of that rank enum, and becomes null when no officer matches.
                if (seniorOfficers != null && seniorOfficers.Any())
                {
                    OnboardSeniorOfficer master = seniorOfficers.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master));
                    VesselMasterName = master?.FullName;

                    OnboardSeniorOfficer chiefEngg = seniorOfficers.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer));
                    ChiefEnggName = chiefEngg?.FullName;
                }
            }
        }

        /// <summary>
        /// Each collection is cleaned and then its property is set to null, which raises
        /// PropertyChanged for it, all before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (CategorySummaryList != null)
            {
                CategorySummaryList.Cleanup();
                CategorySummaryList = null;
            }

            if (StatusSummaryList != null)
            {
                StatusSummaryList.Cleanup();
                StatusSummaryList = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Read by SetVesselMasterAsync; a blank or whitespace id means the command fetches
        /// nothing.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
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

        public string VesselDescription
        {
            get
            {
                return Entity != null ? Entity.VesselDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        public DateTime? VesselBuiltDate
        {
            get
            {
                return Entity?.VesselBuiltDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        public bool IsNextPositionAvailable
        {
            get
            {
                return (Entity != null ? Entity.IsNextPositionAvailable : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        private void OnInitialised()
        {
            CategorySummaryList = new SpecialisedObservableCollection<DrillCampaignSummaryDetail>();
            StatusSummaryList = new SpecialisedObservableCollection<DrillCampaignSummaryDetail>();
            // Computed only here; the VesselBuiltDate setter does not recompute it, so the age
            // reflects the built date at initialisation.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
        }

        /// <summary>
        /// Unlike the entity-backed properties, these setters assign and notify on every call, with
        /// no equality check, and never mark the wrapper dirty.
        /// </summary>
        public SpecialisedObservableCollection<DrillCampaignSummaryDetail> CategorySummaryList
        {
            get { return _categorySummaryList; }
            set
            {
                _categorySummaryList = value;
                RaisePropertyChanged(() => CategorySummaryList);
            }
        }

        public SpecialisedObservableCollection<DrillCampaignSummaryDetail> StatusSummaryList
        {
            get { return _statusSummaryList; }
            set
            {
                _statusSummaryList = value;
                RaisePropertyChanged(() => StatusSummaryList);
            }
        }

        public double VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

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
    }
}
