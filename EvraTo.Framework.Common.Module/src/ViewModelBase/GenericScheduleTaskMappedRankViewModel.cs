/*
 * Wraps a GenericScheduleTaskMappedRank entity for binding. Each property forwards to the entity,
 * marks dirty only on a real change, and notifies on every set while an entity exists. Three
 * optional Action callbacks let the owner react: ExternalChanges runs whenever RaiseCommandChanges
 * is called, DeleteCommandChanges runs from RaiseDeleteCommandChanges, and SelectionChanged runs
 * from RaiseSelectionChanged. Every constructor registers one validation rule that requires
 * ManHours to be present and greater than zero. Cleanup drops the ExternalChanges and
 * DeleteCommandChanges callbacks before running the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GenericScheduleTaskMappedRankViewModel : BaseEntityWrapper<GenericScheduleTaskMappedRank>
    {
        #region Public Properties

        /// <summary>
        /// Invoked from RaiseCommandChanges ahead of the base behaviour. A null value means there
        /// is no listener and the call is skipped.
        /// </summary>
        public Action ExternalChanges;
        public Action DeleteCommandChanges;
        public Action SelectionChanged;
        #endregion

        #region Property

        /// <summary>
        /// Same setter pattern as every property here. With no Entity, nothing is written and
        /// nothing is notified. A differing value is written and marked with AddConditionalIsDirty,
        /// and the notification is raised even when the value is unchanged.
        /// </summary>
        public string TmrId
        {
            get => Entity?.TmrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TmrId, value))
                    {
                        Entity.TmrId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => TmrId);
                }
            }
        }
        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Rank);
                }
            }
        }
        /// <summary>
        /// Nullable, so an empty entry can be held and reported by the blank rule. Equals treats
        /// two nulls as equal, so clearing an already empty value adds no dirty mark.
        /// </summary>
        public int? ManHours
        {
            get => Entity?.ManHours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManHours, value))
                    {
                        Entity.ManHours = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManHours);
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no Entity, the same as a stored cost of zero.
        /// </summary>
        public decimal Cost
        {
            get => Entity?.Cost ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Cost);
                }
            }
        }
        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CurId);
                }
            }
        }
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string ThirdPartyPosition
        {
            get => Entity?.ThirdPartyPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        private bool _isLoaded;
        private bool _isSelected;
        #endregion

        #region Lifecycle
        /// <summary>
        /// Runs the ExternalChanges callback first and then the base implementation. The callback
        /// is skipped when it is unset.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Public so the owner can trigger it. It does nothing when no DeleteCommandChanges handler
        /// is set, and it does not call the base command refresh.
        /// </summary>
        public void RaiseDeleteCommandChanges()
        {
            if (DeleteCommandChanges != null)
                DeleteCommandChanges();
        }        
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // Trace: null gives "Hours cannot be blank.", 0 or -2 gives "Hours should be greater
            // than 0.", and 4 gives an empty string, which means valid.
            AddPropertyValidation(() => ManHours, () =>
            {
                if (ManHours != null)
                {
                    if(ManHours <=0)
                    {
                        return "Hours should be greater than 0.";
                    }
                }
                else
                {
                    return "Hours cannot be blank.";
                }
                
                return string.Empty;
            });
        }

        /// <summary>
        /// Setting the two callbacks to null releases the owner's delegates before the base cleanup
        /// runs. The null checks only skip a redundant assignment.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChanges != null)
                ExternalChanges = null;

            if (DeleteCommandChanges != null)
                DeleteCommandChanges = null;

            base.Cleanup();
        }
        #endregion

        public GenericScheduleTaskMappedRankViewModel(GenericScheduleTaskMappedRank entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// For an existing entity, the third base argument is false, whereas the new-entity
        /// constructors pass true.
        /// </summary>
        public GenericScheduleTaskMappedRankViewModel(GenericScheduleTaskMappedRank entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public GenericScheduleTaskMappedRankViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new GenericScheduleTaskMappedRank. If its ManHours starts null, the rule
        /// reports it as blank until a positive value is entered.
        /// </summary>
        public GenericScheduleTaskMappedRankViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericScheduleTaskMappedRank(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
