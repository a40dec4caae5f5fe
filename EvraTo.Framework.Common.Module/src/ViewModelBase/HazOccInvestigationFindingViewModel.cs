/*
 * Wraps a HazOccInvestigationFinding entity for editing, with ImrId, Analysis and Risk exposed as
 * bindable strings backed by the entity. A setter changes the entity and calls
 * AddConditionalIsDirty only when the new value differs from the old one. It raises a change
 * notification whenever an entity is present. Saving goes through the ExecuteSave override, which
 * passes the entity and a vessel id to the vessel hazardous-occurrence service.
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
    public class HazOccInvestigationFindingViewModel : Framework.Common.ViewModel.BaseEntityWrapper<HazOccInvestigationFinding>
    {
        #region Constructor

        /// <summary>
        /// Builds a fresh entity for the wrapper; this path passes true as the third base argument,
        /// while both other constructors pass false.
        /// </summary>
        public HazOccInvestigationFindingViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccInvestigationFinding(), context, true, isStartMarkingDirty)
        {
        }

        public HazOccInvestigationFindingViewModel(HazOccInvestigationFinding entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Captures the vessel id for saving and always passes true for dirty marking, with no
        /// optional flag.
        /// </summary>
        public HazOccInvestigationFindingViewModel(HazOccInvestigationFinding entity, INavigationContext context, string vesselId)
            : base(entity, context, false, true)
        {
            _vesselId = vesselId;
        }

        #endregion


        /// <summary>
        /// Stays null unless the three-argument constructor was used; ExecuteSave forwards it
        /// without checking.
        /// </summary>
        private string _vesselId;

        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<HazOccInvestigationFinding>> ExecuteSave(HazOccInvestigationFinding entity,
            CancellationToken token)
        {
            // Returns the service's UpdateResponse directly, with no handling of its contents
            // here.
            var result = await VMService.DataService.VesselHazoccService.SaveHazOccInvestigationFinding(_vesselId, entity, token);

            return result;
        }

        public string ImrId
        {
            get => Entity?.ImrId;
            // Guarded by the Entity null check, so assignments made before an entity exists are
            // dropped silently; equal values raise the notification without marking the wrapper
            // dirty.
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
