/*
 * Holds the criteria for a component search: IDs, names and flags stored on a wrapped
 * SearchComponentReq, plus view-only state for three lookup pickers and a criticality choice. Each
 * criterion property reads from the entity, writes back only when one is attached, and calls
 * AddConditionalIsDirty when the value changes. OnInitialised must run before the pickers are
 * used, because it builds the maker, designer and model lookups, wires each one's selection
 * callback to MakerId, DesignerId or ModelId, and fills and defaults the criticality list.
 * GetCriticality turns the chosen criticality into a nullable flag, and Cleanup releases the
 * lookups before the base cleanup.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchComponentReqViewModel : BaseEntityWrapper<SearchComponentReq>
    {
        /// <summary>
        /// The criterion setters share one pattern. With no entity the value is discarded silently.
        /// object.Equals decides whether the stored value changes, so strings compare by exact,
        /// case-sensitive content and null differs from an empty string. PropertyChanged is raised
        /// even when nothing changed.
        /// </summary>
        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Raised outside the change test, so assigning the same value again still
                    // refreshes bindings without marking anything dirty.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string TopSystemAreaId
        {
            get => Entity == null ? null : Entity.TopSystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }

        public string SyatemAreaId
        {
            get => Entity == null ? null : Entity.SyatemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyatemAreaId, value))
                    {
                        Entity.SyatemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => SyatemAreaId);
                }
            }
        }

        public string ComponentId
        {
            get => Entity == null ? null : Entity.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get => Entity == null ? null : Entity.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Unlike IsAssigned and OnlyWithClassCode, the getter passes null through, so an unset
        /// entity flag and a missing entity both read as null.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string ClassCode
        {
            get => Entity == null ? null : Entity.ClassCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        /// <summary>
        /// Written by OnSelectedDesignerChange when the designer lookup's selection moves, as well
        /// as by direct binding.
        /// </summary>
        public string DesignerId
        {
            get => Entity == null ? null : Entity.DesignerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        public string MakerId
        {
            get => Entity == null ? null : Entity.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        /// <summary>
        /// Set from the model lookup held in TypeLookup, through OnSelectedModelChange.
        /// </summary>
        public string ModelId
        {
            get => Entity == null ? null : Entity.ModelId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        /// <summary>
        /// The getter collapses a null entity value to false, but the setter compares against the
        /// raw stored value. Example: stored null and the view writes false; Equals(null, false) is
        /// false, so false is stored and AddConditionalIsDirty runs although the displayed value
        /// did not change.
        /// </summary>
        public bool? IsAssigned
        {
            get => Entity == null ? null : Entity.IsAssigned.GetValueOrDefault();
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAssigned, value))
                    {
                        Entity.IsAssigned = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsAssigned);
                }
            }
        }

        public string AlternativeNumber
        {
            get => Entity == null ? null : Entity.AlternativeNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string AlternateName
        {
            get => Entity == null ? null : Entity.AlternateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        /// <summary>
        /// Reads and writes like IsAssigned: a stored null reads as false, and writing false over a
        /// stored null counts as a change.
        /// </summary>
        public bool? OnlyWithClassCode
        {
            get => Entity == null ? null : Entity.OnlyWithClassCode.GetValueOrDefault();
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnlyWithClassCode, value))
                    {
                        Entity.OnlyWithClassCode = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => OnlyWithClassCode);
                }
            }
        }

        public string ModuleId
        {
            get => Entity == null ? null : Entity.ModuleId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }
    
        /// <summary>
        /// These lookup view models are created in OnInitialised and released in Cleanup, and they
        /// are null until OnInitialised runs.
        /// </summary>
        EvraTo.Framework.Common.Module.ViewModel.Lookups.DesignerLookupControlViewModel _designerLookup;
        EvraTo.Framework.Common.Module.ViewModel.Lookups.MakerLookupControlViewModel _makerLookup;
        EvraTo.Framework.Common.Module.ViewModel.Lookups.ModelLookupControlViewModel _typeLookup;

        /// <summary>
        /// Options offered for the criticality filter, filled from the Criticality enum in
        /// OnInitialised.
        /// </summary>
        EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<Criticality> _criticality;
        /// <summary>
        /// The user's criticality choice. It is kept here rather than on the entity, so changing it
        /// never calls AddConditionalIsDirty.
        /// </summary>
        Criticality? _selectedCriticality;
        /// <summary>
        /// Each lookup receives NavigationContext and a callback that copies its selection into the
        /// matching ID property. The lookups are built first, then the criticality options, then
        /// the default selection.
        /// </summary>
        internal void OnInitialised()
        {
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, OnSelectedMakerChange);
            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, null, OnSelectedDesignerChange);
            TypeLookup = new ModelLookupControlViewModel(NavigationContext, null, OnSelectedModelChange);
            // Enum.GetValues lists the members sorted by their underlying values, so the first
            // item here is the member with the lowest value, which SetDefaultCriticality then
            // selects.
            Criticality = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            // Needs the list above to be filled. Called earlier, its guard would leave
            // SelectedCriticality null.
            SetDefaultCriticality();
        }

        /// <summary>
        /// A selection that is null or has no entity clears MakerId, so deselecting in the picker
        /// removes the maker criterion. The value goes through the MakerId setter, so it is dropped
        /// when no SearchComponentReq is attached and marks dirty only when it differs.
        /// </summary>
        private void OnSelectedMakerChange(EvraTo.Framework.Common.ViewModel.BaseScrollItem<Lookup> selectedItem)
        {           
            if (selectedItem != null && selectedItem.Entity != null)
            {
                MakerId = selectedItem.Entity.Identifier;
            }
            else
            {
                MakerId = null;
            }
        }

        /// <summary>
        /// Mirrors OnSelectedMakerChange for DesignerId: the selected lookup's Identifier becomes
        /// the criterion, and a null selection clears it.
        /// </summary>
        private void OnSelectedDesignerChange(EvraTo.Framework.Common.ViewModel.BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                DesignerId = selectedItem.Entity.Identifier;
            }
            else
            {
                DesignerId = null;
            }
        }
        /// <summary>
        /// Same mapping for ModelId, fed by the lookup stored in TypeLookup.
        /// </summary>
        private void OnSelectedModelChange(EvraTo.Framework.Common.ViewModel.BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ModelId = selectedItem.Entity.Identifier;
            }
            else
            {
                ModelId = null;
            }
        }

        /// <summary>
        /// Does nothing when the list is null or empty, which leaves the current selection in
        /// place. Otherwise it selects the first option, the one with the lowest enum value.
        /// </summary>
        public void SetDefaultCriticality()
        {
            if (Criticality != null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Only reads SelectedCriticality and does not write IsCritical, so the caller decides
        /// where the result goes. Example: Yes gives true, No gives false, All gives null, and any
        /// other member also falls through to null.
        /// </summary>
        public bool? GetCriticality()
        {
            // will return the has value (True of False) if user has selected Yes or No otherwise null. 
            var res = ((SelectedCriticality == ViewModel.Data.Enumerations.Criticality.All || SelectedCriticality == null) ? new bool?() :
                      ((SelectedCriticality == ViewModel.Data.Enumerations.Criticality.Yes) ? true :
                      ((SelectedCriticality == ViewModel.Data.Enumerations.Criticality.No) ? false : new bool?())));
            return res;
        }
        /// <summary>
        /// Each lookup is cleaned up and then set to null, so a repeated Cleanup skips it.
        /// base.Cleanup runs last, after the child lookups are released.
        /// </summary>
        public override void Cleanup()
        {
            if (DesignerLookup != null)
            {
                DesignerLookup.Cleanup();
                DesignerLookup = null;
            }
            if (MakerLookup != null)
            {
                MakerLookup.Cleanup();
                MakerLookup = null;
            }
            if (TypeLookup != null)
            {
                TypeLookup.Cleanup();
                TypeLookup = null;
            }
            base.Cleanup();
        }


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even of the same instance. It
        /// leaves the dirty state alone, since the lookup is view state rather than entity data.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.DesignerLookupControlViewModel DesignerLookup
        {
            get { return _designerLookup; }
            set
            {
                _designerLookup = value;
                RaisePropertyChanged(() => DesignerLookup);
            }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.MakerLookupControlViewModel MakerLookup
        {
            get { return _makerLookup; }
            set
            {
                _makerLookup = value;
                RaisePropertyChanged(() => MakerLookup);
            }
        }

        /// <summary>
        /// Replacing the collection does not reset SelectedCriticality. Call SetDefaultCriticality
        /// afterwards to select from the new list.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return _criticality; }
            set
            {
                _criticality = value;
                RaisePropertyChanged(() => Criticality);
            }
        }

        /// <summary>
        /// Setting null here makes GetCriticality return null, the same as choosing All.
        /// </summary>
        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                _selectedCriticality = value;
                RaisePropertyChanged(() => SelectedCriticality);
            }
        }

        /// <summary>
        /// Holds the model lookup, whose selection callback writes ModelId.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.ModelLookupControlViewModel TypeLookup
        {
            get { return _typeLookup; }
            set
            {
                _typeLookup = value;
                RaisePropertyChanged(() => TypeLookup);
            }
        }
    }
}
