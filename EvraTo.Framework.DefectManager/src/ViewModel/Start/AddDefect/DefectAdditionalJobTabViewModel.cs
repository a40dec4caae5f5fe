/*
 * Edits the additional jobs and required spare parts of one defect work order held in
 * SharedObject, and copies those edits back into the work order's entity. The constructor
 * subscribes to "NewAdditionalJob" messages and builds the spare list, while Initialise builds the
 * job list from the entity. Changes to either list reach the caller through RaiseCommandChanged
 * and the onChanged callback. Validate calls SetSaveData, which merges both lists into
 * SharedObject.Entity, and Cleanup undoes the message subscription and the JobChanged handler.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectAdditionalJobTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region private member
        /// <summary>
        /// Callback supplied by the owner; RaiseCommandChanged invokes it, and Cleanup sets it to
        /// null so no later event reaches the owner.
        /// </summary>
        private Action OnChanged;
        private DefectWorkOrderViewModel _sharedObject;

        /// <summary>
        /// Passed into the job collection's parameters, the spare collection and each loaded spare.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        #endregion private member

        #region Public Member

        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion Public Member

        #region Constructor

        /// <summary>
        /// SharedObject and _vesselId must be assigned before GetPartListInitialize, which reads
        /// both. The "NewAdditionalJob" token means only messages sent with that token reach
        /// AdditionalJobMapped.
        /// </summary>
        public DefectAdditionalJobTabViewModel(INavigationContext context, string vesselId, string vesselName, DefectWorkOrderViewModel sharedObject, Action onChanged) : base(context, "REQUIRED SPARES AND ADDITIONAL JOB", bolHasMinimizeButton: true)
        {
            Messenger.Default.Register<List<DefectAdditionalJob>>(this, "NewAdditionalJob", AdditionalJobMapped);
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _vesselName = vesselName;
            OnChanged = onChanged;
            GetPartListInitialize();
        }
        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only in design mode and
        /// leaves SharedObject null otherwise.
        /// </summary>
        public DefectAdditionalJobTabViewModel() : base(NavigationContext.DesignContext(), "ADDITIONAL JOB", bolHasMinimizeButton: true)
        {
            if (this.IsInDesignMode)
            {
                SharedObject = new DefectWorkOrderViewModel(new DefectWorkOrder(), NavigationContext);
                SharedObject.AdditionalJobList = new DefectAdditionalJobCollectionViewModel(NavigationContext);
                SharedObject.AdditionalJobList.Add(new DefectAdditionalJobViewModel(new DefectAdditionalJob(), NavigationContext) { ComponentName = "ABC " });
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Builds a new job collection on every call, replacing the previous one, so any jobs added
        /// before this call are dropped.
        /// </summary>
        public override void Initialise()
        {
            Dictionary<string, object> paramDict = null;

            if(SharedObject != null)
            {
                paramDict = new Dictionary<string, object>()
               {
                   { "VesselId", _vesselId },
                   { "VesselName", _vesselName },
                   { "ComponentId", SharedObject.PtrId },
                   { "CategoryId", SharedObject.PgrId }
               };
            }

            SharedObject.AdditionalJobList = new DefectAdditionalJobCollectionViewModel(NavigationContext, paramDict);
            if (SharedObject.Entity != null && SharedObject.Entity.AdditionalJob != null && SharedObject.Entity.AdditionalJob.Any())
            {
                SharedObject.AdditionalJobList.AddRange(SharedObject.Entity.AdditionalJob.Select(x => new DefectAdditionalJobViewModel(x, NavigationContext)).ToList());
                // The count leaves out soft-deleted jobs; for example, three loaded jobs with one
                // IsDeleted give a count of 2.
                SharedObject.AdditionalJobList.AdditionalJobCount = SharedObject.AdditionalJobList.Count(x => !x.IsDeleted);
            }
            // Edits inside the job collection are passed on to the owner's callback.
            SharedObject.AdditionalJobList.JobChanged += RaiseCommandChanged;
        }

        private void GetPartListInitialize()
        {
            string machineryTypeItemId = SharedObject.PtrId;
            string machineryInventoryItemId = null;
            // Only the machinery type id (PtrId) is given; the inventory item id is always null
            // here.
            SharedObject.PartList = new WorkOrderSpareCollectionViewModel(NavigationContext, _vesselId, machineryInventoryItemId, machineryTypeItemId, SharedObject.DwoId) { OnValueChanged = RaiseCommandChanged };
              
            if(SharedObject.Entity != null && SharedObject.Entity.RequiredParts != null && SharedObject.Entity.RequiredParts.Any())
            {
                // BlockQuantity is set from AllocatedSpare before wrapping, so each spare view
                // model starts from the amount already allocated.
                SharedObject.Entity.RequiredParts.ForEach(x => x.BlockQuantity = x.AllocatedSpare);
                // Each loaded spare is tagged as a job-linked spare of this work order, and its
                // cost changes update the collection's total.
                SharedObject.PartList.AddRange(SharedObject.Entity.RequiredParts.Select(x => new SearchPartResponseViewModel(x, NavigationContext)
                {
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.JobLinkedSpares),
                    SourceId = SharedObject.DwoId,
                    VesselId = _vesselId,
                    RaiseAction = RaiseCommandChanged,
                    OnTotalCostChanged = SharedObject.PartList.UpdateTotalSparesCost
                }).ToList());
                // Totals are computed once after loading, since the view models were created from
                // stored values.
                SharedObject.PartList.ToList().ForEach((SearchPartResponseViewModel spare) => { spare.CalculateTotalCost(); });

                SharedObject.PartList.SpareItemCounts = SharedObject.PartList.Count(x => !x.IsDeleted);
            }
            // Adding or removing spares notifies the owner, in the same way as edits to single
            // spares.
            SharedObject.PartList.CollectionChanged += (_, e) => {
                RaiseCommandChanged();
            };
        }

        public override bool Validate()
        {
            // The && short-circuits: base.Validate runs only when SetSaveData reports valid
            // spares, and IsTabValid stores the combined result.
            return IsTabValid = SetSaveData() && base.Validate();
        }
        /// <summary>
        /// Resets the dirty flag on the job collection first, then on each job in it.
        /// </summary>
        public void ClearAllIsDirty()
        {
            if(SharedObject != null && SharedObject.AdditionalJobList != null)
            {
                SharedObject.AdditionalJobList.ClearIsDirty();
                if (SharedObject != null && SharedObject.AdditionalJobList.Any())
                {
                    SharedObject.AdditionalJobList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }

        private void RaiseCommandChanged()
        {
            if (OnChanged != null)
                OnChanged();
        }

        /// <summary>
        /// Returns false only when a spare that is not deleted fails its own Validate. In that case
        /// RequiredParts is left unchanged, but the additional jobs have already been merged.
        /// </summary>
        public bool SetSaveData()
        {
            bool isValidPart = true;
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.AdditionalJobList != null && SharedObject.AdditionalJobList.Any())
                {
                    // When the entity has no jobs, every job entity is copied, including ones
                    // marked deleted.
                    if (SharedObject.Entity.AdditionalJob == null || (SharedObject.Entity.AdditionalJob != null && !SharedObject.Entity.AdditionalJob.Any()))
                    {
                        SharedObject.Entity.AdditionalJob = new List<DefectAdditionalJob>();
                        SharedObject.Entity.AdditionalJob.AddRange(SharedObject.AdditionalJobList.Select(x => x.Entity).ToList());
                    }
                    else
                    {
                        // Jobs are matched by PwoId and the deleted flag is flipped when it
                        // differs; for example, an entity job with IsDeleted false whose view
                        // model is marked deleted becomes true.
                        foreach (var job in SharedObject.Entity.AdditionalJob)
                        {
                            if (job != null && SharedObject.AdditionalJobList.Any(x => x.PwoId.Equals(job.PwoId) && x.IsDeleted != job.IsDeleted))
                                job.IsDeleted = !job.IsDeleted;
                        }

                        // Adds jobs that are not deleted and whose PwoId is not yet in the entity
                        // list.
                        foreach (var job in SharedObject.AdditionalJobList)
                        {
                            if (job != null && !SharedObject.Entity.AdditionalJob.Any(x => x.PwoId.Equals(job.PwoId)) && !job.IsDeleted)
                                SharedObject.Entity.AdditionalJob.Add(job.Entity);
                        }
                    }
                }

                if (SharedObject.PartList != null && SharedObject.PartList.Any())
                {
                    // Deleted spares are skipped, so they never make the tab invalid.
                    isValidPart = SharedObject.PartList.Any(x => !x.IsDeleted && !x.Validate()) == false;

                    if (isValidPart)
                    {
                        if (SharedObject.Entity.RequiredParts == null || (SharedObject.Entity.RequiredParts != null && !SharedObject.Entity.RequiredParts.Any()))
                        {
                            SharedObject.Entity.RequiredParts = new List<SearchPartResponse>();
                            SharedObject.Entity.RequiredParts.AddRange(SharedObject.PartList.Select(x => x.Entity).ToList());
                        }
                        else
                        {
                            SharedObject.Entity.RequiredParts.ForEach(item =>
                            {
                                // Spares are matched by PtsId; a blank PtsId never matches, so its
                                // deleted flag is left as it is.
                                if (item != null && SharedObject.PartList.Any(x => !string.IsNullOrWhiteSpace(x.PtsId) && x.PtsId.Equals(item.PtsId) && x.IsDeleted != item.IsDeleted))
                                    item.IsDeleted = !item.IsDeleted;
                            });

                            SharedObject.PartList.ToList().ForEach(item =>
                            {
                                // The inner match also requires the spare not to be deleted, so a
                                // deleted spare never finds a match. Only the reference check
                                // below keeps its entity from being added twice.
                                if (item != null && !SharedObject.Entity.RequiredParts.Any(x => !string.IsNullOrWhiteSpace(x.PtsId) && x.PtsId.Equals(item.PtsId) && !item.IsDeleted))
                                {
                                    if (!SharedObject.Entity.RequiredParts.Any(x => x == item.Entity))
                                        SharedObject.Entity.RequiredParts.Add(item.Entity);
                                }
                            });
                        }
                    }
                }
            }
            return isValidPart;
        }

        /// <summary>
        /// Message handler for jobs mapped elsewhere. It marks the tab dirty and notifies the owner
        /// even when the message adds nothing, and it does nothing to the list before Initialise
        /// has created it.
        /// </summary>
        private void AdditionalJobMapped(List<DefectAdditionalJob> mappedJobs)
        {
            AddIsDirty();
            if (SharedObject != null && SharedObject.AdditionalJobList != null && mappedJobs != null && mappedJobs.Any())
            {
                if (!SharedObject.AdditionalJobList.Any())
                    SharedObject.AdditionalJobList.AddRange(mappedJobs.Select(x => new DefectAdditionalJobViewModel(x, NavigationContext)));
                else
                {
                    foreach (var mappedJob in mappedJobs)
                    {
                        // A job whose PwoId is already listed is restored rather than duplicated.
                        // If deleted job A is listed and A and B arrive, A is undeleted, B is
                        // added, and the count becomes 2.
                        if (!SharedObject.AdditionalJobList.Any(x => x.PwoId.Equals(mappedJob.PwoId)))
                            SharedObject.AdditionalJobList.Add(new DefectAdditionalJobViewModel(mappedJob, NavigationContext));
                        else
                            SharedObject.AdditionalJobList.Where(x => x.PwoId.Equals(mappedJob.PwoId)).FirstOrDefault().IsDeleted = false;
                    }
                }
                SharedObject.AdditionalJobList.AdditionalJobCount = SharedObject.AdditionalJobList.Count(x => !x.IsDeleted);
            }
            RaiseCommandChanged();
        }

        public override void Cleanup()
        {
            // Unregistering first stops messages from arriving while the rest of the state is torn
            // down.
            Messenger.Default.Unregister<List<DefectAdditionalJob>>(this, "NewAdditionalJob", AdditionalJobMapped);
            ClearAllIsDirty();
            if (OnChanged != null)
                OnChanged = null;
            if (SharedObject != null)
            {
                if (SharedObject.AdditionalJobList != null)
                {
                    SharedObject.AdditionalJobList.JobChanged -= RaiseCommandChanged;
                }
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}
