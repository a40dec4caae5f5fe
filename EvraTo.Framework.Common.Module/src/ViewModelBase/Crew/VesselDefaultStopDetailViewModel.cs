/*
 * Wraps a vessel's default stop so that its frequency, duration, penalty and port can be edited
 * with dirty tracking. The constructor builds a port lookup seeded with the stored port. Picks
 * made in that lookup come back through SelectedPortChanged, which writes the port id and name
 * onto the entity and keeps SelectedPortItem in step. AddValidation registers rules that reject a
 * non-positive frequency or duration, and Cleanup releases the lookup and the selected port
 * wrapper before the base cleanup.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Vessel default stop detail view model
    /// </summary>
    public partial class VesselDefaultStopDetailViewModel : BaseEntityWrapper<VesselDefaultStopDetail>
    {
        #region Private Variables        
        /// <summary>
        /// The vessel Port
        /// </summary>
        private PortLookupControlViewModel _vesselPort;

        /// <summary>
        /// The selected port
        /// </summary>
        private PortLookupWrapper _selectedPortItem;
        #endregion 

        #region Public Properties

        /// <summary>
        /// Gets or sets the frequency in days.
        /// </summary>
        /// <value>The frequency in days.</value>
        public int? FrequencyInDays
        {
            // Reads return null when there is no entity, and the setter then ignores writes. Like
            // the other entity properties here, it marks the record dirty only on a real change
            // but notifies on every write.
            get { return Entity?.FrequencyInDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FrequencyInDays, value))
                    {
                        Entity.FrequencyInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyInDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration in days.
        /// </summary>
        /// <value>The duration in days.</value>
        public int? DurationInDays
        {
            get { return Entity?.DurationInDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DurationInDays, value))
                    {
                        Entity.DurationInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DurationInDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew penalty.
        /// </summary>
        /// <value>The crew penalty.</value>
        public double? CrewPenalty
        {
            get { return Entity?.CrewPenalty; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewPenalty, value))
                    {
                        Entity.CrewPenalty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPenalty);
                }
            }
        }


        public string PortId
        {
            get { return Entity?.PortId; }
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

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselDefaultStopDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public VesselDefaultStopDetailViewModel(VesselDefaultStopDetail entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            Initialise();
		    // The lookup reports each selection through SelectedPortChanged.
		    VesselPort = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
            // A wrapper is built from the stored id and name so the lookup opens showing the
            // current port. When both are null, the wrapper still exists but holds empty values.
            SelectedPortItem = new PortLookupWrapper() { Entity = new EvraTo.DataServices.Shared.Contracts.Common.PortDetail { PortIdentifier = PortId, PortName = PortName } };
            // The lookup must already exist before its selected item is assigned.
            VesselPort.SelectedItem = SelectedPortItem;
        }
        #endregion

        #region Methods

        #region Private Methods 
        /// <summary>
        /// Selected ports the changed.
        /// </summary>
        /// <param name="selectedPort">The selected port.</param>
        private void SelectedPortChanged(PortLookupWrapper selectedPort)
        {
            // A missing selection, or one without an entity, clears the id, the name and the
            // selected item together.
            if (selectedPort != null && selectedPort.Entity != null)
            {
                PortId = selectedPort.Entity.PortIdentifier;
                // The stored name is the display form with the country code, not the plain port
                // name, so after a pick PortName holds that display text.
                PortName = selectedPort.DisplayPortNameWithCountryCode;
                SelectedPortItem = selectedPort;
            }
            else
            {
                PortId = null;
                PortName = null;
                SelectedPortItem = null;
            }
        }

        /// <summary>
        /// Adds the validation.
        /// </summary>
        private void AddValidation()
        {
            // A null frequency passes, because a comparison with null is false, and only set
            // values of zero or below fail. For example, 0 or -3 give the message, while 1 gives
            // an empty string.
            AddPropertyValidation(() => FrequencyInDays, () =>
            {
                // These rules return an empty string when their condition is not met.
                String message = string.Empty;
                if (FrequencyInDays <= 0)
                {
                    message = "Frequency should not be less than or equal to zero.";
                }
                return message;
            });

            // This follows the same rule as frequency: null passes, and values of zero or below
            // fail.
            AddPropertyValidation(() => DurationInDays, () =>
            {
                String message = string.Empty;
                if (DurationInDays <= 0)
                {
                    message = "Duration should not be less than or equal to zero.";
                }
                return message;
            });
        }

        #endregion
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Both members are cleaned up through their fields and then set to null, so a repeated
            // Cleanup skips them.
            if (_vesselPort != null)
            {
                _vesselPort.Cleanup();
                _vesselPort = null;
            }
            if (_selectedPortItem != null)
            {
                _selectedPortItem.Cleanup();
                _selectedPortItem = null;
            }
            base.Cleanup();
        }
        #endregion

        public PortLookupControlViewModel VesselPort
        {
            get { return _vesselPort; }
            set
            {
                // Neither this property nor SelectedPortItem touches the entity or the dirty
                // state, and both notify on every assignment, even when the same instance is
                // assigned again.
                _vesselPort = value;
                RaisePropertyChanged(() => VesselPort);
            }
        }

        public PortLookupWrapper SelectedPortItem
        {
            get { return _selectedPortItem; }
            set
            {
                _selectedPortItem = value;
                RaisePropertyChanged(() => SelectedPortItem);
            }
        }
    }
}
