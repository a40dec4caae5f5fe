/*
 * Wraps an HDMWorkOrderMappedRanks entity as a bindable view model whose properties read from and
 * write through to that entity. When there is no entity, reads give null, or false for IsDeleted,
 * and writes are ignored. Setters call AddConditionalIsDirty and raise change notifications so the
 * base class can track unsaved edits. ManHours also feeds the partial OnManHoursChanged hook, and
 * the two Action fields let outside code react to selection and external changes.
 */
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HDMWorkOrderMappedRanksViewModel : BaseEntityWrapper<HDMWorkOrderMappedRanks>
    {
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public HDMWorkOrderMappedRanksViewModel(HDMWorkOrderMappedRanks entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public HDMWorkOrderMappedRanksViewModel(HDMWorkOrderMappedRanks entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Public Fields

        /// <summary>
        /// These are public delegate fields rather than events, so a holder can assign, combine
        /// with += or invoke them directly; the private Raise helpers below call whatever is
        /// assigned.
        /// </summary>
        public Action SelectionChanged;
        public Action ExternalChanges;

        #endregion

        #region Properties

        private bool _isSelected;

        public string HmrId
        {
            get => Entity?.HmrId;
            set
            {
                if (Entity != null)
                {
                    // The entity is written and marked dirty only on a real change. The change
                    // notification is still raised when an equal value is set.
                    if (!Equals(Entity.HmrId, value))
                    {
                        Entity.HmrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmrId);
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

                    RaisePropertyChanged(() => RnkId);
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

                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        public decimal? ManHours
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
                        // The hook runs only after an actual change and after dirty-marking; when
                        // no other part of the partial class implements it, the call does nothing.
                        OnManHoursChanged();
                    }

                    RaisePropertyChanged(() => ManHours);
                }
            }
        }
        public bool IsDeleted
        {
            // Reads as false when there is no Entity, so bindings never see a null.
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

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        private void RaiseExternalChanges()
        {
            // Skips the call when no handler is assigned, avoiding a NullReferenceException.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        #endregion
        partial void OnManHoursChanged();
    }
}
