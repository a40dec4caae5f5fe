/*
 * Wraps a craft header response entity so a vessel can be shown and picked in a view. VesselId and
 * VesselName read and write straight through to the wrapped entity, and they flag it dirty only
 * when a value really changes. A selection arrives through VesselSelectedCommand, which first lets
 * the owner close its callout and then reports the chosen vessel through SelectedVesselChanged.
 * GetUserMenuItemFromObject turns the current vessel into a vessel-typed menu item.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DaughterCraft
{
    public partial class CraftHeaderDetailsResponseViewModel : BaseEntityWrapper<CraftHeaderDetailsResponse>
    {
        /// <summary>
        /// Action to be performed upon changing the vessel
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> SelectedVesselChanged;

        /// <summary>
        /// Optional action that runs just before SelectedVesselChanged when a vessel is picked; it
        /// is skipped when null.
        /// </summary>
        public Action SetVcalloutOpenToFalse;

        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    // The changing hook gets the value by reference, so it may replace it before
                    // the comparison below; with no entity the setter does nothing and raises no
                    // notification.
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised even when the value did not change, so bindings refresh after any set
                    // on a live entity.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        #region Relay commands

        private RelayCommand<CraftHeaderDetailsResponseViewModel> _vesselSelectedCommand;

        /// <summary>
        /// Created on first access and reused afterwards, so every binding sees the same command
        /// instance.
        /// </summary>
        public RelayCommand<CraftHeaderDetailsResponseViewModel> VesselSelectedCommand => _vesselSelectedCommand ?? (_vesselSelectedCommand = new RelayCommand<CraftHeaderDetailsResponseViewModel>(VesselSelected));


        #endregion

        /// <summary>
        /// Starts from a fresh, empty response and runs the OnCreated and OnInitialised hooks,
        /// which the entity-taking constructors do not call.
        /// </summary>
        public CraftHeaderDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CraftHeaderDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Method to invoke upon vessel selection
        /// </summary>
        private void VesselSelected(CraftHeaderDetailsResponseViewModel vessel)
        {
            // Both the subscriber and the argument must be present; with a null vessel or no
            // subscriber, the callout is not closed either.
            if (SelectedVesselChanged != null && vessel != null)
            {
                if(SetVcalloutOpenToFalse != null)
                {
                    // Closed before the owner is notified, so the callout is already shut when the
                    // new vessel is handled.
                    SetVcalloutOpenToFalse();
                }
                SelectedVesselChanged(vessel);
            }
        }


        /// <summary>
        /// Returns an instance of UserMenuItem class from current viewmodel instance .
        /// </summary>
        public UserMenuItem GetUserMenuItemFromObject()
        {
            // Values are copied at call time; with no wrapped entity, both Identifier and
            // DisplayText come out null.
            UserMenuItem vesselObject = new UserMenuItem
            {
                Identifier = VesselId,
                DisplayText = VesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            return vesselObject;
        }
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CraftHeaderDetailsResponseViewModel(CraftHeaderDetailsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public CraftHeaderDetailsResponseViewModel(CraftHeaderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the fresh-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public CraftHeaderDetailsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
