/*
 * Wraps a vessel overview entity for binding and, when built with a selection callback, turns its
 * craft links into child view models. The entity-backed properties read and write straight through
 * to the wrapped object, flag it dirty only on a real change, and raise change notification
 * whenever an entity is present. The callback constructor stores SelectedVesselChanged and
 * CanNavigateCraft before InitializeData copies the callback into either a list of daughter craft
 * models or a single parent model, never both. Cleanup detaches the callback and cleans up every
 * child before the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.DryDocking;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    #region Public Class VesselOverviewCraftResponseViewModel

    public partial class VesselOverviewCraftResponseViewModel : BaseEntityWrapper<VesselOverviewCraftResponse>
    {
        #region Private Fields

        /// <summary>
        /// Each child receives a copy of this delegate when InitializeData builds it, so assigning
        /// a new value here later does not reach children that already exist.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> SelectedVesselChanged;

        /// <summary>
        /// Set only by InitializeData, and only when the entity has no daughter vessels but has a
        /// mother with a non-blank VesselId.
        /// </summary>
        private CraftHeaderDetailsResponseViewModel _parentVessel;
        /// <summary>
        /// Null until InitializeData finds at least one daughter vessel; each element wraps one
        /// entry of Entity.DaughterVessels, in the same order.
        /// </summary>
        private List<CraftHeaderDetailsResponseViewModel> _daughterCrafts;
        private bool _hasDaughter;
        private bool _hasMother;
        /// <summary>
        /// Defaults to true, so navigation stays enabled unless the callback constructor is given
        /// false.
        /// </summary>
        private bool _canNavigateCraft = true;

        #endregion

        #region Public Property

                public CraftHeaderDetailsResponseViewModel ParentVessel
                {
                    get { return _parentVessel; }
                    set { Set(() => ParentVessel, ref _parentVessel, value); }
                }

                public List<CraftHeaderDetailsResponseViewModel> DaughterCrafts
                {
                    get { return _daughterCrafts; }
                    set { Set(() => DaughterCrafts, ref _daughterCrafts, value); }
                }

                public bool HasDaughter
                {
                    get { return _hasDaughter; }
                    set { Set(() => HasDaughter, ref _hasDaughter, value); }
                }

                public bool HasMother
                {
                    get { return _hasMother; }
                    set { Set(() => HasMother, ref _hasMother, value); }
                }

                public string VesselId
                {
                    get { return Entity != null ? Entity.VesselId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            // The hook takes value by reference, so it can substitute a different
                            // value before the comparison and the write below.
                            OnVesselIdChanging(ref value);

                            // Dirty marking and the changed hook run only when the value differs,
                            // but the notification after this block is raised even for an equal
                            // value.
                            if (!object.Equals(Entity.VesselId, value))
                            {
                                Entity.VesselId = value;
                                AddConditionalIsDirty();
                                
                                OnVesselIdChanged();
                            }

                            RaisePropertyChanged(() => VesselId);
                        }
                    }
                }
                    
                public string VesselName
                {
                    get { return Entity != null ? Entity.VesselName: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesselNameChanging(ref value);

                            if (!object.Equals(Entity.VesselName, value))
                            {
                                Entity.VesselName = value;
                                AddConditionalIsDirty();
                                
                                OnVesselNameChanged();
                            }

                            RaisePropertyChanged(() => VesselName);
                        }
                    }
                }
                    
                public CraftHeaderDetailsResponse MotherVessel
                {
                    get { return Entity != null ? Entity.MotherVessel: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnMotherVesselChanging(ref value);

                            if (!object.Equals(Entity.MotherVessel, value))
                            {
                                Entity.MotherVessel = value;
                                AddConditionalIsDirty();
                                
                                OnMotherVesselChanged();
                            }

                            RaisePropertyChanged(() => MotherVessel);
                        }
                    }
                }
                    
                public List<CraftHeaderDetailsResponse> DaughterVessels
                {
                    get { return Entity != null ? Entity.DaughterVessels: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnDaughterVesselsChanging(ref value);

                            // List<T> does not override Equals, so this compares references:
                            // adding to or removing from the same list instance counts as no
                            // change and does not mark the entity dirty.
                            if (!object.Equals(Entity.DaughterVessels, value))
                            {
                                Entity.DaughterVessels = value;
                                AddConditionalIsDirty();
                                
                                OnDaughterVesselsChanged();
                            }

                            RaisePropertyChanged(() => DaughterVessels);
                        }
                    }
                }

                public bool CanNavigateCraft
                {
                    get { return _canNavigateCraft; }
                    set { Set(() => CanNavigateCraft, ref _canNavigateCraft, value); }
                }

        #endregion

        #region Constructors

                /// <summary>
                /// Wraps an existing entity but builds no child craft models, because only the
                /// constructor that takes a selection callback calls InitializeData.
                /// </summary>
                public VesselOverviewCraftResponseViewModel(VesselOverviewCraftResponse entity, INavigationContext context, bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty)
                {
                    OnInitialised();
                }

                /// <summary>
                /// Starts from a new empty entity and runs OnCreated before OnInitialised.
                /// </summary>
                public VesselOverviewCraftResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new VesselOverviewCraftResponse(), context, true, isStartMarkingDirty)
                {
                    OnCreated();

                    OnInitialised();
                }

                /// <summary>
                /// Chains to the entity constructor with dirty marking off at the start. The
                /// callback must be assigned before InitializeData runs, because each child copies
                /// SelectedVesselChanged when it is created and would otherwise hold null.
                /// </summary>
                public VesselOverviewCraftResponseViewModel(VesselOverviewCraftResponse entity,
                    INavigationContext context, 
                    Action<CraftHeaderDetailsResponseViewModel> selectedVesselChanged,
                    bool canNavigateCraft = true) :
                    this(entity, context, false)
                {
                    SelectedVesselChanged = selectedVesselChanged;
                    CanNavigateCraft = canNavigateCraft;
                    InitializeData();
                }

        #endregion

        #region Private Method

                /// <summary>
                /// Daughters take priority: an entity with one or more daughter vessels sets
                /// HasDaughter and fills DaughterCrafts, and its mother is ignored. A mother is
                /// considered only when there are no daughters (null or empty list), and then only
                /// if its VesselId is not null, empty or whitespace. Otherwise both flags stay
                /// false and no child is built.
                /// </summary>
                private void InitializeData()
                {
                    if (Entity == null)
                        return;

                    if (Entity.DaughterVessels != null && Entity.DaughterVessels.Any())
                    {
                        HasDaughter = true;
                        // Children are built with dirty marking off at the start and share this
                        // object's navigation context.
                        DaughterCrafts = new List<CraftHeaderDetailsResponseViewModel>(Entity.DaughterVessels.Select(x => new CraftHeaderDetailsResponseViewModel(x, NavigationContext, false)
                        {
                            SelectedVesselChanged = SelectedVesselChanged
                        }));
                    }
                    else if (Entity.MotherVessel != null && !string.IsNullOrWhiteSpace(Entity.MotherVessel.VesselId))
                    {
                        HasMother = true;
                        ParentVessel = new CraftHeaderDetailsResponseViewModel(Entity.MotherVessel, NavigationContext, false)
                        {
                            SelectedVesselChanged = SelectedVesselChanged
                        };
                    }
                }

        #endregion

        /// <summary>
        /// Clears this object's callback and cleans up the parent model and each daughter model. It
        /// then empties and nulls the list so they can no longer be reached from here, and finally
        /// calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            SelectedVesselChanged = null;

            if (_parentVessel != null)
            {
                _parentVessel.Cleanup();
                _parentVessel = null;
            }

            if (_daughterCrafts != null)
            {
                foreach (var item in _daughterCrafts)
                    item.Cleanup();

                _daughterCrafts.Clear();
                _daughterCrafts = null;
            }

            base.Cleanup();
        }
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnMotherVesselChanging(ref CraftHeaderDetailsResponse value);
        partial void OnMotherVesselChanged();
        partial void OnDaughterVesselsChanging(ref List<CraftHeaderDetailsResponse> value);
        partial void OnDaughterVesselsChanged();
    }

    #endregion
}
