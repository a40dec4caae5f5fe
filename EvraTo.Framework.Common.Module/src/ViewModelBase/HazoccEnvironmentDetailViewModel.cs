/*
 * Exposes each field of a HazoccEnvironmentDetail entity as a bindable string property and saves
 * the entity through the vessel hazardous-occurrence data service. Every getter reads straight
 * from the wrapped Entity and every setter writes straight into it, so the view model keeps no
 * copy of the values. A setter marks the wrapper dirty through AddConditionalIsDirty only when the
 * new value differs from the stored one, but it raises PropertyChanged on every call while an
 * entity is present. The ExecuteSave override sends the entity together with the vessel id
 * captured at construction.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, VMService and AddConditionalIsDirty are not declared here and come from the base
    /// type chain; this class adds only the field mapping and the save call.
    /// </summary>
    public class HazoccEnvironmentDetailViewModel : BaseEntityWrapper<HazoccEnvironmentDetail>
    {
        #region Constructor

        /// <summary>
        /// Builds a fresh, empty HazoccEnvironmentDetail and passes true as the base's third
        /// argument, while the two constructors below pass false for an existing entity; no vessel
        /// id is set, so _vesselId stays null for saves.
        /// </summary>
        public HazoccEnvironmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazoccEnvironmentDetail(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Wraps an existing entity, and the caller chooses whether dirty marking starts at once;
        /// _vesselId stays null here too.
        /// </summary>
        public HazoccEnvironmentDetailViewModel(HazoccEnvironmentDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// The only constructor that records a vessel id, and it always passes true for the fourth
        /// base argument instead of letting the caller choose.
        /// </summary>
        public HazoccEnvironmentDetailViewModel(HazoccEnvironmentDetail entity, INavigationContext context, string vesselId)
            : base(entity, context, false, true)
        {
            // This is the only assignment of the field, so a later save sends whatever value was
            // given here.
            _vesselId = vesselId;
        }

        #endregion

        /// <summary>
        /// Null unless the vessel-id constructor was used; ExecuteSave is the only reader.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Hands the whole save to the data service and returns its UpdateResponse unchanged, with
        /// no local handling of failure or cancellation.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Contracts.Custom.HazardousOccurrences.HazoccEnvironmentDetail>> ExecuteSave(EvraTo.Contracts.Custom.HazardousOccurrences.HazoccEnvironmentDetail entity, System.Threading.CancellationToken token)
        {
            // The token is forwarded so the service call can be cancelled, and the service
            // receives _vesselId, which may be null when one of the first two constructors was
            // used.
            var result = await this.VMService.DataService.VesselHazoccService.SaveHazOccEnvironmentDetails(_vesselId, entity, token);
            return result;
        }

        public string ImrId
        {
            // Returns null instead of throwing when no entity is attached, so bindings can read
            // the property at any time.
            get { return Entity is null ? null : Entity.ImrId; }
            set
            {
                // With no entity the assigned value is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals falls through to string equality, which is ordinal and
                    // case-sensitive and treats two nulls as equal; for example, setting "abc"
                    // over "ABC" counts as a change, but setting null over null does not.
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        // Runs only for a real change, so assigning the same value again does not
                        // make the record look edited.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, which makes a bound control read
                    // the stored value again after a repeated edit; the lambda lets MvvmLight take
                    // the property name from the expression, so it follows renames.
                    RaisePropertyChanged(() => this.ImrId);
                }
            }
        }
        /// <summary>
        /// Same pattern as ImrId: a null-safe read, a write-through setter, a dirty mark only on a
        /// change, and a notification on every set while an entity is present.
        /// </summary>
        public string WindDirectionId
        {
            get { return Entity is null ? null : Entity.WindDirectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindDirectionId, value))
                    {
                        Entity.WindDirectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WindDirectionId);
                }
            }
        }
        public string WindForceId
        {
            get { return Entity is null ? null : Entity.WindForceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindForceId, value))
                    {
                        Entity.WindForceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WindForceId);
                }
            }
        }
        public string WavesId
        {
            get { return Entity is null ? null : Entity.WavesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WavesId, value))
                    {
                        Entity.WavesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WavesId);
                }
            }
        }
        /// <summary>
        /// Each property is independent of the others, so setting one swell value never notifies or
        /// dirties any other property.
        /// </summary>
        public string SwellDirectionId
        {
            get { return Entity is null ? null : Entity.SwellDirectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SwellDirectionId, value))
                    {
                        Entity.SwellDirectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellDirectionId);
                }
            }
        }
        public string SwellLengthId
        {
            get { return Entity is null ? null : Entity.SwellLengthId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SwellLengthId, value))
                    {
                        Entity.SwellLengthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellLengthId);
                }
            }
        }
        public string SwellHeightId
        {
            get { return Entity is null ? null : Entity.SwellHeightId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SwellHeightId, value))
                    {
                        Entity.SwellHeightId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellHeightId);
                }
            }
        }
        public string WeatherId
        {
            get { return Entity is null ? null : Entity.WeatherId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeatherId, value))
                    {
                        Entity.WeatherId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WeatherId);
                }
            }
        }
        /// <summary>
        /// Values are stored as given, with no validation, so any string, including an empty one,
        /// is written into the entity and counts as a change if it differs.
        /// </summary>
        public string ShipsMotionId
        {
            get { return Entity is null ? null : Entity.ShipsMotionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsMotionId, value))
                    {
                        Entity.ShipsMotionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsMotionId);
                }
            }
        }
        public string LightingAndNoiseId
        {
            get { return Entity is null ? null : Entity.LightingAndNoiseId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LightingAndNoiseId, value))
                    {
                        Entity.LightingAndNoiseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LightingAndNoiseId);
                }
            }
        }
        public string DeckSurfaceId
        {
            get { return Entity is null ? null : Entity.DeckSurfaceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeckSurfaceId, value))
                    {
                        Entity.DeckSurfaceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeckSurfaceId);
                }
            }
        }
        public string AccessId
        {
            get { return Entity is null ? null : Entity.AccessId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccessId, value))
                    {
                        Entity.AccessId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccessId);
                }
            }
        }
        /// <summary>
        /// The name matches the entity member VentilationtId exactly, and bindings must use this
        /// same spelling.
        /// </summary>
        public string VentilationtId
        {
            get { return Entity is null ? null : Entity.VentilationtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VentilationtId, value))
                    {
                        Entity.VentilationtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VentilationtId);
                }
            }
        }
        public string HouseKeepingId
        {
            get { return Entity is null ? null : Entity.HouseKeepingId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HouseKeepingId, value))
                    {
                        Entity.HouseKeepingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HouseKeepingId);
                }
            }
        }
        public string PitchAndRollId
        {
            get { return Entity is null ? null : Entity.PitchAndRollId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PitchAndRollId, value))
                    {
                        Entity.PitchAndRollId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PitchAndRollId);
                }
            }
        }
        /// <summary>
        /// Free text is handled the same way as the id properties, so an edit to the comment alone
        /// marks the record dirty.
        /// </summary>
        public string Comments
        {
            get { return Entity is null ? null : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comments);
                }
            }
        }
        /// <summary>
        /// A new entity field needs a property of this same shape, with its RaisePropertyChanged
        /// expression pointing at the new property, to be bindable and to count toward the dirty
        /// state.
        /// </summary>
        public string VesselStabilizerId
        {
            get { return Entity is null ? null : Entity.VesselStabilizerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselStabilizerId, value))
                    {
                        Entity.VesselStabilizerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselStabilizerId);
                }
            }
        }
    }

}
