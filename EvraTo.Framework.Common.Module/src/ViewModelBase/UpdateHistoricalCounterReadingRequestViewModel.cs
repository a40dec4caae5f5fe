/*
 * Wraps an UpdateHistoricalCounterReadingRequest and combines entity-backed fields with selection
 * state kept only on the view model. The entity-backed fields are identifiers and a counter to
 * update. The selection state is a chosen history date, a chosen reading view model, and a
 * collection of reading view models to update. Entity-backed properties write through and mark the
 * wrapper dirty on change, while the selection state is held in fields and is not part of the
 * request entity. Cleanup tears down the selected reading and the collection before the base
 * cleanup runs.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UpdateHistoricalCounterReadingRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.UpdateHistoricalCounterReadingRequest>
    {
        public UpdateHistoricalCounterReadingRequestViewModel()
        {
        }

        public UpdateHistoricalCounterReadingRequestViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.UpdateHistoricalCounterReadingRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// The only constructor here that creates a fresh request. It passes true and the caller's
        /// isStartMarkingDirty to the base, whereas the existing-entity constructor passes only the
        /// entity and the context.
        /// </summary>
        public UpdateHistoricalCounterReadingRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.UpdateHistoricalCounterReadingRequest(), context, true, isStartMarkingDirty)
        {
        }

        Nullable<System.DateTime> _selectedHistoryDate;
        /// <summary>
        /// Owned by this view model: Cleanup calls its Cleanup and then drops the reference.
        /// </summary>
        UpdateHistoricalCounterReadingResponseViewModel _selectedCounterHistoryReading;
        /// <summary>
        /// Also torn down in Cleanup, so after cleanup the collection property reads null.
        /// </summary>
        EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<UpdateHistoricalCounterReadingResponseViewModel> _historicalReadingsToUpdate;
        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string PprId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PprId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PprId, value))
                    {
                        Entity.PprId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PprId);
                }
            }
        }
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string PjiId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PjiId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }
        /// <summary>
        /// object.Equals on this class uses its Equals override if it has one, and otherwise
        /// reference identity. A different instance with equal contents may still count as a change
        /// and mark the wrapper dirty.
        /// </summary>
        public EvraTo.Contracts.Custom.PlannedMaintenance.UpdateHistoricalCounterReadingResponse CounterToUpdate
        {
            get
            {
                return Entity == null ? default(EvraTo.Contracts.Custom.PlannedMaintenance.UpdateHistoricalCounterReadingResponse) : Entity.CounterToUpdate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CounterToUpdate, value))
                    {
                        Entity.CounterToUpdate = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => CounterToUpdate);
                }
            }
        }
        /// <summary>
        /// Child view models are cleaned and nulled before base.Cleanup runs. The fields are
        /// cleared directly rather than through the properties, so no change notification is raised
        /// for them. A second call finds both fields null and only repeats base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedCounterHistoryReading != null)
            {
                _selectedCounterHistoryReading.Cleanup();
                _selectedCounterHistoryReading = null;
            }

            if (_historicalReadingsToUpdate != null)
            {
                _historicalReadingsToUpdate.Cleanup();
                _historicalReadingsToUpdate = null;
            }
            base.Cleanup();
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.UpdateHistoricalCounterReadingResponseViewModel> HistoricalReadingsToUpdate
        {
            get { return _historicalReadingsToUpdate; }
            // Set receives the property expression and the backing field by reference. This setter
            // makes no AddConditionalIsDirty call of its own, unlike the entity-backed properties.
            set { Set(() => HistoricalReadingsToUpdate, ref _historicalReadingsToUpdate, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.UpdateHistoricalCounterReadingResponseViewModel SelectedCounterHistoryReading
        {
            get { return _selectedCounterHistoryReading; }
            // Replacing the selection does not clean up the reading that was selected before; only
            // Cleanup does that, and only for the one selected at that moment.
            set { Set(() => SelectedCounterHistoryReading, ref _selectedCounterHistoryReading, value); }
        }

        private DateTime? _selectedHistoryDateValue;

        /// <summary>
        /// Selection state only: stored on the view model and never copied into the request entity
        /// by this class.
        /// </summary>
        public DateTime? SelectedHistoryDate
        {
            get { return _selectedHistoryDateValue; }
            set { Set(() => SelectedHistoryDate, ref _selectedHistoryDateValue, value); }
        }
    }
}
