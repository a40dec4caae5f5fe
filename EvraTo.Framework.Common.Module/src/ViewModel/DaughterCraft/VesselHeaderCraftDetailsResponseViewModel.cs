/*
 * Wraps a vessel header entity and builds child view models for either its daughter craft or its
 * mother vessel, so a header shows one relation or the other. The callback constructor stores
 * SelectedVesselChanged and CanNavigateCraft, then InitializeData hands that callback and
 * SetVcalloutOpen to each child it builds. All children share one callout flag, which any child
 * can close after a craft is picked. Cleanup drops the callback, then cleans up and releases the
 * children before running the base cleanup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DaughterCraft
{
    public partial class VesselHeaderCraftDetailsResponseViewModel : BaseEntityWrapper<VesselHeaderCraftDetailsResponse>
    {
        #region Datamembers
        /// <summary>
        /// Handed to every parent or daughter craft view model at construction; setting it later
        /// does not reach craft already built.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> SelectedVesselChanged;
        public EvraTo.Framework.Common.Model.Marine.DaughterCraft.CraftHeaderDetailsResponse MotherVessel
        {
            // With no entity the getter returns null and the setter drops the value, so no dirty
            // marking or property change happens.
            get { return Entity?.MotherVessel; }
            set
            {
                if (Entity != null)
                {
                    // The partial hook may replace the value before comparison; the property
                    // change is raised even when nothing changed.
                    OnMotherVesselChanging(ref value);
                    if (!object.Equals(Entity.MotherVessel, value))
                    {
                        Entity.MotherVessel = value;
                        // Dirty marking and the changed hook run only when object.Equals reports a
                        // difference; assigning an equal value just raises the property change.
                        AddConditionalIsDirty();
                        OnMotherVesselChanged();
                    }
                    RaisePropertyChanged(() => MotherVessel);
                }
            }
        }

        /// <summary>
        /// Set only by InitializeData, when the entity has no daughters but a mother with a
        /// non-blank VesselId; otherwise it stays null.
        /// </summary>
        private CraftHeaderDetailsResponseViewModel _parentVessel;

        public CraftHeaderDetailsResponseViewModel ParentVessel
        {
            get { return _parentVessel; }
            set { Set(() => ParentVessel, ref _parentVessel, value); }
        }

        /// <summary>
        /// Null unless the entity has at least one daughter vessel.
        /// </summary>
        private List<CraftHeaderDetailsResponseViewModel> _daughterCrafts;
        public List<CraftHeaderDetailsResponseViewModel> DaughterCrafts
        {
            get { return _daughterCrafts; }
            set { Set(() => DaughterCrafts, ref _daughterCrafts, value); }
        }

        /// <summary>
        /// HasDaughter and HasMother are never both set by InitializeData; both stay false when the
        /// entity has neither relation.
        /// </summary>
        private bool _hasDaughter;
        public bool HasDaughter
        {
            get { return _hasDaughter; }
            set { Set(() => HasDaughter, ref _hasDaughter, value); }
        }

        private bool _hasMother;
        public bool HasMother
        {
            get { return _hasMother; }
            set { Set(() => HasMother, ref _hasMother, value); }
        }
        /// <summary>
        /// Starts true, so only the callback constructor can turn it off, and only by passing
        /// false.
        /// </summary>
        private bool _canNavigateCraft = true;
        public bool CanNavigateCraft
        {
            get { return _canNavigateCraft; }
            set { Set(() => CanNavigateCraft, ref _canNavigateCraft, value); }
        }
        private bool _isVcalloutOpen;

        public bool IsVcalloutOpen
        {
            get { return _isVcalloutOpen; }
            set { Set(() => IsVcalloutOpen, ref _isVcalloutOpen, value); }
        }

        /// <summary>
        /// Closes the callout; a craft row calls it once a craft has been chosen.
        /// </summary>
        private void SetVcalloutOpen()
        {
            IsVcalloutOpen = false;
        }
        #endregion Datamembers

        #region Constructors

        public VesselHeaderCraftDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.VesselHeaderCraftDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
          : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Builds a fresh empty entity; OnCreated runs before OnInitialised, and no children are
        /// built here.
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new EvraTo.Framework.Common.Model.Marine.DaughterCraft.VesselHeaderCraftDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs the base constructor first so Entity is set, then stores the callback before
        /// InitializeData copies it into child view models.
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.VesselHeaderCraftDetailsResponse entity, INavigationContext context, Action<CraftHeaderDetailsResponseViewModel> selectedVesselChanged, bool canNavigateCraft = true)
            : this(entity, context, false)
        {
            SelectedVesselChanged = selectedVesselChanged;
            CanNavigateCraft = canNavigateCraft;
            InitializeData();
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// A vessel is shown either with its daughters or with its mother, never both: daughters
        /// take precedence, and a mother needs a non-blank VesselId.
        /// </summary>
        private void InitializeData()
        {
            if (Entity != null)
            {
                // An empty DaughterVessels list falls through to the mother check. For example, an
                // empty list with a mother whose VesselId is "  " sets neither flag and builds no
                // children.
                if (Entity.DaughterVessels != null && Entity.DaughterVessels.Any())
                {
                    HasDaughter = true;
                    // The list is built once from the entity, so later changes to
                    // Entity.DaughterVessels are not reflected in DaughterCrafts.
                    DaughterCrafts = new List<CraftHeaderDetailsResponseViewModel>(Entity.DaughterVessels.Select(x => new CraftHeaderDetailsResponseViewModel(x, NavigationContext, false)
                    {
                        SelectedVesselChanged = SelectedVesselChanged,
                        SetVcalloutOpenToFalse = SetVcalloutOpen
                    }));
                }
                else if (Entity.MotherVessel != null && !string.IsNullOrWhiteSpace(Entity.MotherVessel.VesselId))
                {
                    HasMother = true;
                    // The parent wraps the same MotherVessel object the entity holds, not a copy.
                    ParentVessel = new CraftHeaderDetailsResponseViewModel(Entity.MotherVessel, NavigationContext, false)
                    {
                        SelectedVesselChanged = SelectedVesselChanged,
                        SetVcalloutOpenToFalse = SetVcalloutOpen
                    };
                }
            }
        }
        public override void Cleanup()
        {
            // Dropped before child cleanup so no child can report a selection during teardown.
            SelectedVesselChanged = null;
            if (_parentVessel != null)
            {
                _parentVessel.Cleanup();
                _parentVessel = null;
            }
            // Uses the backing fields so teardown raises no property changes for ParentVessel or
            // DaughterCrafts.
            if (_daughterCrafts != null)
            {
                foreach (var crafts in _daughterCrafts)
                {
                    crafts.Cleanup();
                }
                // Cleared after every child is cleaned up, so each craft gets its Cleanup before
                // the list is released.
                _daughterCrafts.Clear();
                _daughterCrafts = null;
            }
            base.Cleanup();
        }
        #endregion Methods
        /// <summary>
        /// If no part of the class implements these hooks, the calls in the MotherVessel setter do
        /// nothing.
        /// </summary>
        partial void OnMotherVesselChanging(ref EvraTo.Framework.Common.Model.Marine.DaughterCraft.CraftHeaderDetailsResponse value);
        partial void OnMotherVesselChanged();
    }
}
