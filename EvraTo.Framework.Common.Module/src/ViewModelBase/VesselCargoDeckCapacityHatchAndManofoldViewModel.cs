/*
 * Wraps a VesselCargoDeckCapacityHatchAndManofold entity for data binding. Each property reads
 * from and writes to the wrapped entity, marks the wrapper dirty on a real change, and raises a
 * property-changed notice. Every constructor starts an asynchronous load of the hold ventilation
 * lookup list without waiting for it, so HoldVentilation stays null until the service replies. The
 * constructors add no validation; callers opt in by calling CreateManifoldValidationRules or
 * CreateDeckCapacityValidationRules, which register their rules through AddPropertyValidation.
 * Cleanup empties and drops the lookup list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCargoDeckCapacityHatchAndManofoldViewModel : BaseEntityWrapper<VesselCargoDeckCapacityHatchAndManofold>
    {
        private string _vesselId;
        private string _vgtId;
        private List<Lookup> _holdVentilation;

        #region Dtos Properties
        /// <summary>
        /// Setter pattern shared by the numeric properties. With no entity, the write is dropped
        /// and the getter yields null. With an entity, AddIsDirty runs only when object.Equals sees
        /// a different value, but the change notice is raised either way. For example, setting 12.5
        /// twice marks the wrapper dirty once and notifies twice.
        /// </summary>
        public decimal? DeckArea
        {
            get => Entity?.DeckArea;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeckArea, value))
                    {
                        Entity.DeckArea = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => DeckArea);
                }
            }
        }

        public int? DeckCapacity
        {
            get => Entity?.DeckCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeckCapacity, value))
                    {
                        Entity.DeckCapacity = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => DeckCapacity);
                }
            }
        }

        public decimal? DeckStrength
        {
            get => Entity?.DeckStrength;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeckStrength, value))
                    {
                        Entity.DeckStrength = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => DeckStrength);
                }
            }
        }

        /// <summary>
        /// Unlike the plain capacity fields, this setter and HeightOfDeck call a Changed hook after
        /// a real change, so dependent values can update.
        /// </summary>
        public decimal? DistanceFromMidshift
        {
            get => Entity?.DistanceFromMidshift;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DistanceFromMidshift, value))
                    {
                        Entity.DistanceFromMidshift = value;
                        AddIsDirty();

                        // Runs after the entity already holds the new value and after AddIsDirty,
                        // so a handler sees the updated distance; it also runs before the change
                        // notice goes out.
                        OnDistanceFromMidshiftChanged();
                    }
                    RaisePropertyChanged(() => DistanceFromMidshift);
                }
            }
        }

        public decimal? HeightOfDeck
        {
            get => Entity?.HeightOfDeck;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeightOfDeck, value))
                    {
                        Entity.HeightOfDeck = value;
                        AddIsDirty();

                        // Same order as DistanceFromMidshift: the entity is updated and marked
                        // dirty first, then the hook runs, then the notice is raised.
                        OnHeightOfDeckChanged();
                    }
                    RaisePropertyChanged(() => HeightOfDeck);
                }
            }
        }

        public int? NoOfCabins
        {
            get => Entity?.NoOfCabins;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCabins, value))
                    {
                        Entity.NoOfCabins = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCabins);
                }
            }
        }
               


        /// <summary>
        /// Only this manifold count gets a rule, in CreateManifoldValidationRules;
        /// NoOfForeManifolds and NoOfAftManifolds have no validation in this class.
        /// </summary>
        public int? NoOfManifolds
        {

            get => Entity?.NoOfManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfManifolds, value))
                    {
                        Entity.NoOfManifolds = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfManifolds);
                }
            }
        }

        public int? NoOfForeManifolds
        {

            get => Entity?.NoOfForeManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfForeManifolds, value))
                    {
                        Entity.NoOfForeManifolds = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfForeManifolds);
                }
            }
        }

        public int? NoOfAftManifolds
        {
            get => Entity?.NoOfAftManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfAftManifolds, value))
                    {
                        Entity.NoOfAftManifolds = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAftManifolds);
                }
            } 
        }

        public int? NoOfPassengers
        {
            get => Entity?.NoOfPassengers;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfPassengers, value))
                    {
                        Entity.NoOfPassengers = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfPassengers);
                }
            }
        }

        public int? NoOfDeck
        {
            get => Entity?.NoOfDeck;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfDeck, value))
                    {
                        Entity.NoOfDeck = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfDeck);
                }
            }
        }
        #endregion

        /// <summary>
        /// Cancels any earlier lookup load before it starts a new one, so a late reply cannot
        /// overwrite a newer list.
        /// </summary>
        private async Task BindLookups()
        {
            // The busy marker is raised before the request and removed in the finally block, so it
            // clears on success, on cancellation and on any other exception.
            base.AddIsBusy();

            // Release must come before Create so that only one token is live per wrapper.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();

            // Cancellation is swallowed so that a superseded load ends quietly and leaves
            // HoldVentilation to the newer call. Any other exception passes into the returned
            // task.
            try
            {
                // The token lets a later BindLookups call cancel this request. The result is
                // assigned through the property setter, so bound views get a change notice when
                // the list arrives.
                this.HoldVentilation = await VMService.DataService.VesselServiceCoreAPI.GetCargoHoldVentilationType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Both blank and out-of-range values fail here. Valid values are 1 to 12 inclusive, so 0
        /// and 13 are rejected.
        /// </summary>
        public void CreateManifoldValidationRules()
        {
            // HasValue is checked first, so null yields the blank message rather than the range
            // message. A value of 7 returns an empty string and passes.
            AddPropertyValidation(() => NoOfManifolds, () =>
            {
                if (NoOfManifolds.HasValue)
                    return NoOfManifolds < 1 || NoOfManifolds > 12 ? "No of Mid manifolds should be between 1 to 12" : string.Empty;
                else
                    return "No of Mid manifolds cannot be blank.";
            });
        }

        /// <summary>
        /// The Dimensions rule uses IsNullOrWhiteSpace, so a value made only of spaces fails as
        /// blank, just like null or an empty string.
        /// </summary>
        public void CreateDeckCapacityValidationRules()
        {
            // These rules pass an empty string for valid input. A lifted comparison with a null
            // value is false, so DeckCapacity, NoOfCabins, NoOfPassengers and NoOfDeck accept
            // blank. DeckArea and DeckStrength reject blank explicitly.
            AddPropertyValidation(() => Dimensions, () => string.IsNullOrWhiteSpace(Dimensions) ? "Dimension cannot be blank" : string.Empty);

            // Worked bounds: 5000 passes, 0 and 5001 fail. Null passes because both lifted
            // comparisons are false.
            AddPropertyValidation(() => DeckCapacity, () => DeckCapacity < 1 || DeckCapacity > 5000 ? "Deck capacity should be between 1 to 5000" : string.Empty);

            // Deck area must be present and between 1 and 8000 inclusive. For example, 0.5 fails
            // and 8000 passes.
            AddPropertyValidation(() => DeckArea, () => DeckArea.HasValue ? DeckArea < 1 || DeckArea > 8000 ? "Deck area should be between 1 to 8000" : string.Empty : "Deck area cannot be blank");
            
            // Deck strength must be present and between 1 and 100 inclusive.
            AddPropertyValidation(() => DeckStrength, () => DeckStrength.HasValue ? DeckStrength < 1 || DeckStrength > 100 ? "Deck strength should be between 1 to 100" : string.Empty : "Deck strength cannot be blank");

            // Same lifted-comparison shape as DeckCapacity, with only the upper bound changed:
            // 3000 cabins passes and 3001 fails.
            AddPropertyValidation(() => NoOfCabins, () => NoOfCabins < 1 || NoOfCabins > 3000 ? "No of cabins should be between 1 to 3000" : string.Empty);

            AddPropertyValidation(() => NoOfPassengers, () => NoOfPassengers < 1 || NoOfPassengers > 7000 ? "No of passengers should be between 1 to 7000" : string.Empty);

            // A value of 0 decks fails and 20 passes; as with the other lifted checks, null
            // passes.
            AddPropertyValidation(() => NoOfDeck, () => NoOfDeck < 1 || NoOfDeck > 20 ? "No of decks should be between 1 to 20" : string.Empty);
        }

        /// <summary>
        /// Empties the ventilation list before dropping it, so any view still bound to that list
        /// sees no stale entries.
        /// </summary>
        public override void Cleanup()
        {
            // Clear the collections 
            if (this.HoldVentilation != null)
            {
                this.HoldVentilation.Clear();
                this.HoldVentilation = null;
            }

            // The base cleanup runs only after this class has released its own lookup list.
            base.Cleanup();
        }

        /// <summary>
        /// These are partial method declarations. If no other part of this partial class implements
        /// them, the calls in the DistanceFromMidshift and HeightOfDeck setters do nothing.
        /// </summary>
        partial void OnDistanceFromMidshiftChanged();
        partial void OnHeightOfDeckChanged();

        /// <summary>
        /// The setter has no equality check, so assigning the same list still raises the notice. It
        /// never marks the wrapper dirty, because the list is held in a field, not on the entity.
        /// </summary>
        public List<Lookup> HoldVentilation
        {
            get { return _holdVentilation; }
            set
            {
                _holdVentilation = value;
                RaisePropertyChanged(() => HoldVentilation);
            }
        }

        /// <summary>
        /// Dimensions, VgtId and VesId call AddConditionalIsDirty instead of AddIsDirty. Their
        /// getters use default(string), which gives the same null-when-no-entity result as the ?.
        /// getters.
        /// </summary>
        public string Dimensions
        {
            get { return Entity != null ? Entity.Dimensions : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Dimensions, value))
                    {
                        Entity.Dimensions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Dimensions);
                }
            }
        }

        public string VgtId
        {
            get { return Entity != null ? Entity.VgtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VgtId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }


        /// <summary>
        /// Convenience overload that passes isStartMarkingDirty as true.
        /// </summary>
        public VesselCargoDeckCapacityHatchAndManofoldViewModel(VesselCargoDeckCapacityHatchAndManofold entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity and passes false as the third base argument, where the
        /// context-only constructors pass true with a fresh entity. The lookup task is stored but
        /// not awaited, so the constructor returns before the list arrives.
        /// </summary>
        public VesselCargoDeckCapacityHatchAndManofoldViewModel(VesselCargoDeckCapacityHatchAndManofold entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            var task = BindLookups();
        }

        public VesselCargoDeckCapacityHatchAndManofoldViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created, empty entity. Otherwise it matches the entity constructor,
        /// including the unawaited lookup load.
        /// </summary>
        public VesselCargoDeckCapacityHatchAndManofoldViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCargoDeckCapacityHatchAndManofold(), context, true, isStartMarkingDirty, true)
        {
            var task = BindLookups();
        }
    }
}
