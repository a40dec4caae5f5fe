/*
 * Wraps a CrewAirportDetail entity for editing one airport row of a crew member, using the same
 * write, mark dirty, then notify setter pattern for each entity field. The constructor builds an
 * AirportLookupControlViewModel, and its selection callback writes the chosen airport code and
 * description back through the setters. Validation rules for the airport code, airport type and
 * primary flag are registered at startup. Duplicate and primary checks, and the lookup of airport
 * type text, are handed to outside subscribers through the Predicate and Func events. Cleanup
 * releases the lookup and detaches every subscriber before the base cleanup runs.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAirportDetailViewModel : BaseEntityWrapper<CrewAirportDetail>
    {
        /// <summary>
        /// Backing value that is set only through UpdateIsSelectedInternally.
        /// </summary>
        private bool _isSelected;
        private AirportLookupControlViewModel _airportLookup;

        public string CapId
        {
            get { return Entity?.CapId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CapId, value))
                    {
                        Entity.CapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CapId);
                }
            }
        }

        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string AirportCodeId
        {
            get { return Entity?.AirportCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirportCodeId, value))
                    {
                        Entity.AirportCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportCodeId);
                }
            }
        }

        public string AirportCodeDesc
        {
            get { return Entity?.AirportCodeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirportCodeDesc, value))
                    {
                        Entity.AirportCodeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportCodeDesc);
                }
            }
        }

        public int? AirportTypeId
        {
            get { return Entity?.AirportTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirportTypeId, value))
                    {
                        Entity.AirportTypeId = value;
                        AddConditionalIsDirty();
                        // The partial hook runs only on a real change, after dirty marking and
                        // before the notification.
                        OnAirportTypeIdChanged();
                    }
                    RaisePropertyChanged(() => AirportTypeId);
                }
            }
        }

        public string AirportTypeDesc
        {
            get { return Entity?.AirportTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirportTypeDesc, value))
                    {
                        Entity.AirportTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportTypeDesc);
                }
            }
        }

        public bool IsPrimary
        {
            // Returns false when no entity is wrapped.
            get { return Entity?.IsPrimary ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                        // Like the type hook, this runs only when the flag actually changes.
                        OnIsPrimaryChanged();
                    }
                    RaisePropertyChanged(() => IsPrimary);
                }
            }
        }

        public bool IsCancelled
        {
            get { return Entity?.IsCancelled ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// The wrapper always starts from a fresh CrewAirportDetail, and OnInitialised runs after
        /// the base constructor so that Entity and IsNew are available.
        /// </summary>
        public CrewAirportDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAirportDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        private void OnInitialised()
        {
            AirportLookupWrapper airportLookup = null;

            // For a row that is not new, the lookup is seeded with the current code and name so
            // that the control shows the existing selection.
            if (!IsNew)
            {
                airportLookup = new AirportLookupWrapper(new SearchAirportResponse() { AirportCode = AirportCodeId, AirportName = AirportCodeDesc });

                if (Entity != null)
                {
                    // Writing to Entity directly instead of through the setter replaces the
                    // description with the lookup's AirportCodeAndName text without marking the
                    // row dirty.
                    Entity.AirportCodeDesc = airportLookup.AirportCodeAndName;
                    RaisePropertyChanged(() => AirportCodeDesc);
                }
            }

            // A new row passes a null initial selection, and every later pick from the lookup
            // flows into OnSelectedItemChanged.
            AirportLookup = new AirportLookupControlViewModel(NavigationContext, airportLookup, OnSelectedItemChanged) {ShowPreferredCountriesOnTop = true, UsePersistantCacheMode = true};

            // The rules are added after the lookup exists; they read only this object's properties
            // and the validating events.
            AddPropertyValidations();
        }

        #region Event

        public event Predicate<CrewAirportDetailViewModel> IsPrimaryValidating;

        public event Predicate<CrewAirportDetailViewModel> AirportIdAndTypeValidating;

        public event EventHandler IsSelectedChanged;

        public event Action<CrewAirportDetailViewModel> IsPrimaryChanged;

        public event Func<string, string> AirportTypeDescByIdRequested;

        #endregion Event

        #region Properties

        /// <summary>
        /// If no handler is attached, the result is empty. A null AirportTypeId is sent as "0"
        /// because of GetValueOrDefault; a type id of 3 is sent as "3".
        /// </summary>
        public string AirportTypeDescById => AirportTypeDescByIdRequested != null ? AirportTypeDescByIdRequested(AirportTypeId.GetValueOrDefault().ToString()) : string.Empty;

        /// <summary>
        /// If no handler is attached, the row counts as valid. If several handlers are attached,
        /// only the last handler's result is used.
        /// </summary>
        public bool IsPrimaryValid => IsPrimaryValidating?.Invoke(this) ?? true;

        public bool IsAirportIdAndTypeValid => AirportIdAndTypeValidating?.Invoke(this) ?? true;

        #endregion Properties

        /// <summary>
        /// Refreshes the type text from AirportTypeDescById, writing to Entity directly so that the
        /// row is not marked dirty.
        /// </summary>
        public void UpdateAirportTypeDescInternally()
        {
            if (Entity != null)
            {
                Entity.AirportTypeDesc = AirportTypeDescById;
                RaisePropertyChanged(() => AirportTypeDesc);
            }
        }

        private void OnSelectedItemChanged(AirportLookupWrapper selectedAirport)
        {
            // A null selection clears both the code and the description. Both go through the
            // setters, so they mark the row dirty and notify.
            AirportCodeId = selectedAirport?.AirportCode;
            AirportCodeDesc = selectedAirport?.AirportCodeAndName;
        }

        private void AddPropertyValidations()
        {
            // A blank code is reported before the duplicate check, and the duplicate check runs
            // only once a type has been chosen.
            AddPropertyValidation(() => AirportCodeId, () =>
            {
                if (string.IsNullOrWhiteSpace(AirportCodeId))
                {
                    return "Airport name cannot be blank.";
                }

                if (AirportTypeId.HasValue && !IsAirportIdAndTypeValid)
                {
                    // This message gets the type text through the AirportTypeDescByIdRequested
                    // handler, not from the stored AirportTypeDesc.
                    return $"{AirportTypeDescById} - {AirportCodeDesc} already exist, cannot be duplicate.";
                }

                return null;
            });

            AddPropertyValidation(() => AirportTypeId, () =>
            {
                // A missing type is reported first, and the duplicate check runs only when a code
                // is also present, mirroring the code rule.
                if (!AirportTypeId.HasValue)
                {
                    return "Airport type cannot be blank.";
                }

                if (!string.IsNullOrWhiteSpace(AirportCodeId) && !IsAirportIdAndTypeValid)
                {
                    return $"{AirportTypeDesc} - {AirportCodeDesc} already exist, cannot be duplicate.";
                }
                return null;
            });
            AddPropertyValidation(() => IsPrimary, () =>
            {
                // The primary check is skipped until a type is chosen, because the message names
                // that type.
                if (AirportTypeId.HasValue && !IsPrimaryValid)
                {
                    return $"{AirportTypeDesc} type already mark as primary.";
                }

                return null;
            });
        }

        /// <summary>
        /// Changes the selection and notifies bindings without raising IsSelectedChanged, so a
        /// parent can set selection without triggering its own handlers.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Re-raises the IsPrimary notification without changing the value or the dirty state.
        /// </summary>
        public void RaiseIsPrimaryChangedInternally()
        {
            RaisePropertyChanged(() => IsPrimary);
        }

        private void RaiseIsSelectedChanged()
        {
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseIsPrimaryChanged()
        {
            IsPrimaryChanged?.Invoke(this);
        }

        public override void Cleanup()
        {
            // The lookup is cleaned up and then cleared through the property, which raises a
            // notification for the null value.
            if (AirportLookup != null)
            {
                AirportLookup.Cleanup();
                AirportLookup = null;
            }

            if (IsPrimaryValidating != null)
            {
                // GetInvocationList returns a separate array, so removing handlers inside the loop
                // does not affect the iteration. The event field is then set to null.
                foreach (var d in IsPrimaryValidating.GetInvocationList())
                {
                    IsPrimaryValidating -= (Predicate<CrewAirportDetailViewModel>)d;
                }

                IsPrimaryValidating = null;
            }

            if (AirportIdAndTypeValidating != null)
            {
                foreach (var d in AirportIdAndTypeValidating.GetInvocationList())
                {
                    AirportIdAndTypeValidating -= (Predicate<CrewAirportDetailViewModel>)d;
                }

                AirportIdAndTypeValidating = null;
            }

            if (IsSelectedChanged != null)
            {
                foreach (var d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)d;
                }

                IsSelectedChanged = null;
            }

            if (IsPrimaryChanged != null)
            {
                foreach (var d in IsPrimaryChanged.GetInvocationList())
                {
                    IsPrimaryChanged -= (Action<CrewAirportDetailViewModel>)d;
                }

                IsPrimaryChanged = null;
            }

            if (AirportTypeDescByIdRequested != null)
            {
                foreach (var d in AirportTypeDescByIdRequested.GetInvocationList())
                {
                    AirportTypeDescByIdRequested -= (Func<string, string>)d;
                }

                AirportTypeDescByIdRequested = null;
            }

            // The base cleanup runs last, after this object's lookup and subscribers have been
            // released.
            base.Cleanup();
        }
        /// <summary>
        /// Partial method declarations: calls to them do nothing unless another part of the class
        /// supplies a body.
        /// </summary>
        partial void OnAirportTypeIdChanged();
        partial void OnIsPrimaryChanged();

        public AirportLookupControlViewModel AirportLookup
        {
            get { return _airportLookup; }
            // The setter raises a notification on every assignment, with no equality check.
            set
            {
                _airportLookup = value;
                RaisePropertyChanged(() => AirportLookup);
            }
        }
    }
}
