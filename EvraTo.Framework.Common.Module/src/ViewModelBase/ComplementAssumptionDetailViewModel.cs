/*
 * Exposes a ComplementAssumptionDetail entity to the UI through properties that read from and
 * write to the wrapped entity. Each setter ignores the call when no entity is held, marks the
 * wrapper dirty only on a real change, and notifies bindings whenever an entity exists.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ComplementAssumptionDetailViewModel : BaseEntityWrapper<ComplementAssumptionDetail>
    {
        private string _vesselType;

        public string ComplementDetailid
        {
            // Returns null with no entity, the same as a stored null id.
            get { return Entity == null ? null : Entity.ComplementDetailid; }
            set
            {
                if (Entity != null)
                {
                    // Unqualified Equals resolves to the static object.Equals(object, object),
                    // which copes with null on either side. Clearing an id that is already null
                    // does not mark the wrapper dirty.
                    if (!Equals(Entity.ComplementDetailid, value))
                    {
                        Entity.ComplementDetailid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComplementDetailid);
                }
            }
        }

        public string RankId
        {
            get { return Entity == null ? null : Entity.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string VesselTypeId
        {
            get { return Entity == null ? null : Entity.VesselTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        public bool IsMapped
        {
            // Returns false with no entity, the same as an unmapped detail, so callers cannot tell
            // the two apart from this value.
            get { return Entity == null ? false : Entity.IsMapped; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for the comparison. Equal flags skip the write and
                    // leave the dirty state untouched, though the notification below still runs.
                    if (!Equals(Entity.IsMapped, value))
                    {
                        Entity.IsMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMapped);
                }
            }
        }

        public string HeaderId
        {
            get { return Entity == null ? null : Entity.HeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        // Kept separately from RankId. Changing RankId does not refresh this text,
                        // so the two can disagree unless both are set.
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
    }
}
