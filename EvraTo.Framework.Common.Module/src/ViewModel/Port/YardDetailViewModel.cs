/*
 * Wraps one YardDetail entity for editing, exposing its identifiers, latitude and longitude parts,
 * crane capacity, and company, port and country fields as write-through properties. Each setter
 * updates the entity and marks the wrapper dirty only on a real change, but it raises
 * property-changed on every assignment. A single rule requires either CmpId or CpoId to be filled.
 * Dirty-state changes go to the OnValueChange callback, and ExecuteSave passes the entity to the
 * maintainer data service and returns its response. The four constructors differ in whether they
 * create a new entity and which flags they pass to the base, but all of them register the same
 * rule.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class YardDetailViewModel : BaseEntityWrapper<YardDetail>
    {
        #region Public Properties
        /// <summary>
        /// Single callback run from OnIsDirtyChanged; as a plain public field, assignment replaces
        /// any earlier handler. Cleanup clears it.
        /// </summary>
        public Action OnValueChange;

        public string YrdId
        {
            // Returns null when no entity is wrapped.
            get => Entity?.YrdId;
            set
            {
                // Assignments made while Entity is null are dropped without notification.
                if (Entity != null)
                {
                    // Same compare-then-mark pattern as every setter here: an identical value
                    // leaves the dirty state alone, but the notification below is still raised.
                    if (!Equals(Entity.YrdId, value))
                    {
                        Entity.YrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdId);
                }
            }
        }

        public string CpoId
        {
            get => Entity?.CpoId;
            set
            {
                // CpoId also counts toward the company rule, so setting it can satisfy that rule
                // even while CmpId stays blank.
                if (Entity != null)
                {
                    if (!Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CpoId);
                }
            }
        }

        /// <summary>
        /// Latitude is held as separate degree, minute and direction parts. No range is enforced,
        /// so any decimal, including null, is stored. Equal decimals of different scale, such as 45
        /// and 45.0, count as unchanged.
        /// </summary>
        public decimal? YrdLatDeg
        {
            get => Entity?.YrdLatDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLatDeg, value))
                    {
                        Entity.YrdLatDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLatDeg);
                }
            }
        }

        public decimal? YrdLatMin
        {
            get => Entity?.YrdLatMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLatMin, value))
                    {
                        Entity.YrdLatMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLatMin);
                }
            }
        }

        /// <summary>
        /// Direction is free text with no check on its value.
        /// </summary>
        public string YrdLatDir
        {
            get => Entity?.YrdLatDir;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLatDir, value))
                    {
                        Entity.YrdLatDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLatDir);
                }
            }
        }

        public decimal? YrdLongDeg
        {
            get => Entity?.YrdLongDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLongDeg, value))
                    {
                        Entity.YrdLongDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLongDeg);
                }
            }
        }

        public decimal? YrdLongMin
        {
            get => Entity?.YrdLongMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLongMin, value))
                    {
                        Entity.YrdLongMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLongMin);
                }
            }
        }

        public string YrdLongDir
        {
            get => Entity?.YrdLongDir;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdLongDir, value))
                    {
                        Entity.YrdLongDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdLongDir);
                }
            }
        }

        /// <summary>
        /// Crane capacity is a string, so units and ranges are whatever text was assigned.
        /// </summary>
        public string YrdCraneCapacity
        {
            get => Entity?.YrdCraneCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdCraneCapacity, value))
                    {
                        Entity.YrdCraneCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdCraneCapacity);
                }
            }
        }

        public string CmpId
        {
            get => Entity?.CmpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string PrtId
        {
            get => Entity?.PrtId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        public bool YrdDeleted
        {
            // Falls back to false when no entity is wrapped.
            get => Entity?.YrdDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdDeleted, value))
                    {
                        Entity.YrdDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdDeleted);
                }
            }
        }

        public string CmpName
        {
            get => Entity?.CmpName;
            set
            {
                if (Entity != null)
                {
                    // The Changing hook can replace the incoming value by ref before it is
                    // compared and stored; if the partial method has no implementation, the call
                    // does nothing.
                    OnCmpNameChanging(ref value);
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change, once the entity is updated and dirty
                        // marking has happened.
                        OnCmpNameChanged();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    // Same hook sequence as CmpName. CountryId and Country are separate
                    // properties, and this class keeps no link between them.
                    OnCountryIdChanging(ref value);
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string CmpWww
        {
            get => Entity?.CmpWww;
            set
            {
                if (Entity != null)
                {
                    OnCmpWwwChanging(ref value);
                    if (!Equals(Entity.CmpWww, value))
                    {
                        Entity.CmpWww = value;
                        AddConditionalIsDirty();
                        OnCmpWwwChanged();
                    }
                    RaisePropertyChanged(() => CmpWww);
                }
            }
        }

        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                        OnPortNameChanged();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string Country
        {
            get => Entity?.Country;
            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates a new YardDetail and passes true, isStartMarkingDirty and true to the base
        /// before registering the rule.
        /// </summary>
        public YardDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new YardDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Called by all four constructors, so every instance carries the company rule.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {

            // The message appears only when both CmpId and CpoId are blank or whitespace. For
            // example, CmpId empty with CpoId set passes, and CmpId set alone also passes.
            AddPropertyValidation(() => CmpId, () => !(string.IsNullOrWhiteSpace(CmpId) && string.IsNullOrWhiteSpace(CpoId)) ? null : $"Please select {"company"}.");
        }


        /// <summary>
        /// on is dirty changed call the Actions
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // Forwards the change to the owner's callback, if one is set.
            OnValueChange?.Invoke();
        }




        #region Save Async

        /// <summary>
        /// Any exception from the data service is passed on to the caller, so a failed save can be
        /// told apart from a save that produced no response. Cancellation through the token also
        /// surfaces as an exception rather than null.
        /// </summary>
        protected override async Task<UpdateResponse<YardDetail>> ExecuteSave(YardDetail entity, CancellationToken token)
        {
            // Stays null only if the service call returns null; a thrown exception skips the
            // return entirely.
            UpdateResponse<YardDetail> result = null;
            try
            {
                // The entity and cancellation token are passed straight to SaveYardDetail, and its
                // response is returned unchanged.
                result = await VMService.DataService.MaintainerService.SaveYardDetail(entity, token);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            return result;
        }
        #endregion
        /// <summary>
        /// cleanup resources
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback stops the wrapper from invoking the owner's handler after
            // cleanup.
            if (OnValueChange != null)
            {
                OnValueChange = null;
            }
            // Base cleanup runs after the callback is cleared, so any dirty change raised during
            // it reaches no callback.
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the five company, port and country setters; each Changing hook
        /// takes the value by ref.
        /// </summary>
        partial void OnCmpNameChanging(ref string value);
        partial void OnCmpNameChanged();
        partial void OnCountryIdChanging(ref string value);
        partial void OnCountryIdChanged();
        partial void OnCmpWwwChanging(ref string value);
        partial void OnCmpWwwChanged();
        partial void OnPortNameChanging(ref string value);
        partial void OnPortNameChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();

        /// <summary>
        /// Wraps an existing entity but passes false as the base's third argument, where the
        /// new-entity constructors pass true; the other two flags match the first constructor.
        /// </summary>
        public YardDetailViewModel(YardDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Uses the two-argument base constructor for an existing entity.
        /// </summary>
        public YardDetailViewModel(YardDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new YardDetail and passes only true as the third argument to the base.
        /// </summary>
        public YardDetailViewModel(INavigationContext context)
            : base(new YardDetail(), context, true)
        {
            OnInitialised();
        }
    }
}
