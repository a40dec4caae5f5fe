/*
 * Wraps a Fly2cHeaderDetails entity for data binding and adds an airport lookup whose selection is
 * written back into the entity. Each entity-backed property reads through to Entity, returns the
 * type default when no entity is wrapped, and on a real change writes the value and calls
 * AddConditionalIsDirty. The constructor always wraps a new entity and then builds the lookup and
 * a validation rule. When the user picks an airport, the lookup calls OnSelectedAirportChanged,
 * which updates SelectedAirport and copies the airport code into ChangeAirport. Cleanup clears the
 * selection and releases the lookup before the base cleanup runs.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Fly2c;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class Fly2cHeaderDetailsViewModel : BaseEntityWrapper<Fly2cHeaderDetails>
    {
        /// <summary>
        /// Backing field for ChangeAirportLookup. It is set in OnInitialised during construction
        /// and set back to null in Cleanup, so after Cleanup the property reads null.
        /// </summary>
        private AirportLookupControlViewModel _changeAirportLookup;
        /// <summary>
        /// Holds the airport last chosen through the lookup on the view model only; just its
        /// AirportCode reaches the entity, through ChangeAirport.
        /// </summary>
        private AirportLookupWrapper _selectedAirport;

        #region Vessel Info
        
        #region VesselId
        /// <summary>
        /// Gets or sets the VesselId property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.VesselId)]
        public string VesselId
        {
            // Returns null instead of throwing when no entity is wrapped, so bindings can read the
            // property before an entity exists.
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                // When there is no Entity the assignment is dropped silently, and no change
                // notification is raised.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal, so
                    // re-entering the same text or clearing a field that is already null leaves
                    // the dirty state alone.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        // Reached only on a real change. For example, "A" to "B" calls it, but "A"
                        // to "A" skips it.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so every assignment made while an
                    // Entity exists notifies bindings, including an assignment that leaves the
                    // value unchanged.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion VesselId

        #region LineupId
        /// <summary>
        /// Gets or sets the LineupId property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.LineupId)]
        public string LineupId
        {
            get { return Entity == null ? default(string) : Entity.LineupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }
        #endregion LineupId

        #region Fly2cVesselName
        /// <summary>
        /// Gets or sets the Fly2cVesselName property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.Fly2cVesselName)]
        public string Fly2cVesselName
        {
            get { return Entity == null ? default(string) : Entity.Fly2cVesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Fly2cVesselName, value))
                    {
                        Entity.Fly2cVesselName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fly2cVesselName);
                }
            }
        }
        #endregion Fly2cVesselName

        #region VesselFlag
        /// <summary>
        /// Gets or sets the VesselFlag property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.VesselFlag)]
        public string VesselFlag
        {
            get { return Entity == null ? default(string) : Entity.VesselFlag; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }
        #endregion VesselFlag

        #region VesselFlagIso2
        /// <summary>
        /// Gets or sets the VesselFlagIso2 property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.VesselFlagIso2)]
        public string VesselFlagIso2
        {
            get { return Entity == null ? default(string) : Entity.VesselFlagIso2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlagIso2, value))
                    {
                        Entity.VesselFlagIso2 = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlagIso2);
                }
            }
        }
        #endregion VesselFlagIso2

        #region VesselFlagDesc
        /// <summary>
        /// Gets or sets the VesselFlagDesc property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.VesselFlagDesc)]
        public string VesselFlagDesc
        {
            get { return Entity == null ? default(string) : Entity.VesselFlagDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlagDesc, value))
                    {
                        Entity.VesselFlagDesc = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlagDesc);
                }
            }
        }
        #endregion VesselFlagDesc

        #region ChangeAirport
        /// <summary>
        /// Gets or sets the ChangeAirport property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.ChangeAirport)]
        public string ChangeAirport
        {
            // ChangeAirport is also written by OnSelectedAirportChanged. Setting it directly does
            // not update SelectedAirport or the lookup, so the two can differ.
            get { return Entity == null ? default(string) : Entity.ChangeAirport; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChangeAirport, value))
                    {
                        Entity.ChangeAirport = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChangeAirport);
                }
            }
        }
        #endregion ChangeAirport

        #region ArrivalDate
        /// <summary>
        /// Gets or sets the ArrivalDate property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.ArrivalDate)]
        public DateTime? ArrivalDate
        {
            // default(DateTime?) is null, so "no entity" and "no arrival date" read the same to a
            // binding.
            get { return Entity == null ? default(DateTime?) : Entity.ArrivalDate; }
            set
            {
                if (Entity != null)
                {
                    // Both nullable values are boxed before the comparison. Two nulls are equal,
                    // and two DateTime values with the same ticks are equal, so re-picking the
                    // same date does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }
        #endregion ArrivalDate

        #region DepartureDate
        /// <summary>
        /// Gets or sets the DepartureDate property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.DepartureDate)]
        public DateTime? DepartureDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DepartureDate; }
            set
            {
                if (Entity != null)
                {
                    // Each date is stored on its own; this setter does not compare DepartureDate
                    // with ArrivalDate.
                    if (!Object.Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }
        #endregion DepartureDate

        #region PortId
        /// <summary>
        /// Gets or sets the PortId property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.PortId)]
        public string PortId
        {
            get { return Entity == null ? default(string) : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        #endregion PortId

        #region PortDesc
        /// <summary>
        /// Gets or sets the PortDesc property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.PortDesc)]
        public string PortDesc
        {
            get { return Entity == null ? default(string) : Entity.PortDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortDesc, value))
                    {
                        Entity.PortDesc = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortDesc);
                }
            }
        }
        #endregion PortDesc

        #region PortCountryId
        /// <summary>
        /// Gets or sets the PortCountryId property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.PortCountryId)]
        public string PortCountryId
        {
            get { return Entity == null ? default(string) : Entity.PortCountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortCountryId, value))
                    {
                        Entity.PortCountryId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCountryId);
                }
            }
        }
        #endregion PortCountryId

        #region PortCountryIso2
        /// <summary>
        /// Gets or sets the PortCountryIso2 property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.PortCountryIso2)]
        public string PortCountryIso2
        {
            get { return Entity == null ? default(string) : Entity.PortCountryIso2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortCountryIso2, value))
                    {
                        Entity.PortCountryIso2 = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCountryIso2);
                }
            }
        }
        #endregion PortCountryIso2

        #region PortCountryDesc
        /// <summary>
        /// Gets or sets the PortCountryDesc property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.PortCountryDesc)]
        public string PortCountryDesc
        {
            get { return Entity == null ? default(string) : Entity.PortCountryDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortCountryDesc, value))
                    {
                        Entity.PortCountryDesc = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCountryDesc);
                }
            }
        }
        #endregion PortCountryDesc

        #endregion Vessel Info

        #region Fly2c Call Creation Information

        #region ErrorMessage
        /// <summary>
        /// Gets or sets the ErrorMessage property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.ErrorMessage)]
        public string ErrorMessage
        {
            // ErrorMessage is an ordinary entity field, so writing a new message marks the wrapper
            // dirty just like a user edit.
            get { return Entity == null ? default(string) : Entity.ErrorMessage; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ErrorMessage, value))
                    {
                        Entity.ErrorMessage = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }
        #endregion ErrorMessage

        #region AirportId
        /// <summary>
        /// Gets or sets the AirportId property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.AirportId)]
        public string AirportId
        {
            get { return Entity == null ? default(string) : Entity.AirportId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AirportId, value))
                    {
                        Entity.AirportId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportId);
                }
            }
        }
        #endregion AirportId

        #region AirportName
        /// <summary>
        /// Gets or sets the AirportName property. 
        /// </summary>
        [EntityPropertyName(Fly2cFieldNames.Fly2cHeaderDetailFieldNames.AirportName)]
        public string AirportName
        {
            get { return Entity == null ? default(string) : Entity.AirportName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AirportName, value))
                    {
                        Entity.AirportName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportName);
                }
            }
        }
        #endregion AirportName

        #endregion Fly2c Call Creation Information
        /// <summary>
        /// Every instance wraps a fresh Fly2cHeaderDetails and passes true as the third base
        /// argument, the same as the new-entity constructors of HobGroupReportRuleDetailsViewModel.
        /// isStartMarkingDirty is passed straight through.
        /// </summary>
        public Fly2cHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Fly2cHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
            // This is the only constructor, so every instance gets its lookup and validation rule
            // here and keeps them until Cleanup.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The third argument is the callback the lookup uses to report a selection. The two
            // flags are set by the initializer after the lookup's constructor has run.
            ChangeAirportLookup = new AirportLookupControlViewModel(NavigationContext, null, OnSelectedAirportChanged)
            {
                ShowPreferredCountriesOnTop = true,
                UsePersistantCacheMode = true
            };

            // The rule returns the message when SelectedAirport is null and returns null when it
            // is valid. It therefore fails before any airport is picked, after the lookup reports
            // a null selection, and after Cleanup.
            AddPropertyValidation(() => SelectedAirport, () =>
            {
                if (SelectedAirport == null)
                {
                    return "Selected airport invalid.";
                }

                return null;
            });
        }

        /// <summary>
        /// Sets SelectedAirport first and then ChangeAirport, so the view-model selection and the
        /// entity's airport code are updated in one callback.
        /// </summary>
        private void OnSelectedAirportChanged(AirportLookupWrapper selectedAirport)
        {
            SelectedAirport = selectedAirport;
            // The null-conditional operator turns a null selection into a null ChangeAirport. For
            // example, picking an airport whose code differs from the stored one writes the new
            // code and marks the wrapper dirty, while picking nothing clears the code.
            ChangeAirport = selectedAirport?.AirportCode;
        }

        /// <summary>
        /// Tear-down order: clear the selection, clean up and drop the lookup, and only then run
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            SelectedAirport = null;
            // The null check makes a second Cleanup call skip the lookup, because the first call
            // already set it to null.
            if (ChangeAirportLookup != null)
            {
                ChangeAirportLookup.Cleanup();
                ChangeAirportLookup = null;
            }

            // Runs last, so the base tears down only after this class has released its own
            // objects.
            base.Cleanup();
        }

        /// <summary>
        /// This property is not backed by the entity. It has no equality check and does not mark
        /// the wrapper dirty, and every set raises a notification.
        /// </summary>
        public AirportLookupControlViewModel ChangeAirportLookup
        {
            get { return _changeAirportLookup; }
            set
            {
                _changeAirportLookup = value;
                RaisePropertyChanged(() => ChangeAirportLookup);
            }
        }

        /// <summary>
        /// Like ChangeAirportLookup, this is kept only on the view model. Setting it never marks
        /// the wrapper dirty, and it always raises a notification, which the validation rule on
        /// this property relies on.
        /// </summary>
        public AirportLookupWrapper SelectedAirport
        {
            get { return _selectedAirport; }
            set
            {
                _selectedAirport = value;
                RaisePropertyChanged(() => SelectedAirport);
            }
        }
    }
}
