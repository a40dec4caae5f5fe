/*
 * Wraps a HazOccInitialFinding entity so a view can edit it. Each of its three string properties
 * reads from and writes to the wrapped entity. A property marks the wrapper dirty only when its
 * value changes, but raises a change notification on every set. ExecuteSave, an override of the
 * base wrapper, sends the entity to the vessel hazardous-occurrence service along with the vessel
 * id captured at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HazOccInitialFindingViewModel : Framework.Common.ViewModel.BaseEntityWrapper<HazOccInitialFinding>
    {
        #region Constructor

        /// <summary>
        /// Creates a new entity for the wrapper to hold; the third base argument is true only on
        /// this path, and the vessel id stays null.
        /// </summary>
        public HazOccInitialFindingViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccInitialFinding(), context, true, isStartMarkingDirty)
        {
        }

        public HazOccInitialFindingViewModel(HazOccInitialFinding entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// The only constructor that records a vessel id, and it always passes true for dirty
        /// marking.
        /// </summary>
        public HazOccInitialFindingViewModel(HazOccInitialFinding entity, INavigationContext context, string vesselId)
            : base(entity, context, false, true)
        {
            _vesselId = vesselId;
        }

        #endregion


        /// <summary>
        /// Set only by the three-argument constructor and read only by ExecuteSave.
        /// </summary>
        private string _vesselId;

        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<HazOccInitialFinding>> ExecuteSave(HazOccInitialFinding entity,
            CancellationToken token)
        {
            // The stored vessel id is null for wrappers built with the other two constructors; the
            // service's response is returned as is.
            var result = await VMService.DataService.VesselHazoccService.SaveHazOccInitialFinding(_vesselId, entity, token);

            return result;
        }

        public string ImrId
        {
            get => Entity?.ImrId;
            // The setter does nothing while Entity is null. An equal value skips
            // AddConditionalIsDirty but still raises the notification, and Analysis and Risk
            // follow the same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string Analysis
        {
            get => Entity?.Analysis;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Analysis, value))
                    {
                        Entity.Analysis = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Analysis);
                }
            }
        }

        public string Risk
        {
            get => Entity?.Risk;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Risk, value))
                    {
                        Entity.Risk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Risk);
                }
            }
        }
    }
}
