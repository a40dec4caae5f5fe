/*
 * Wraps one section row of a hierarchy response for binding. The properties pass reads and writes
 * through to the wrapped entity, with the same write-if-changed, mark-dirty and notify steps in
 * each setter. A read-only Section label combines the code and the name. The constructor always
 * passes true as the fourth base argument, where the other wrappers let the caller choose.
 */
using System;
using EvraTo.Contracts.Custom.Inspections;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SectionHierarchyResponseViewModel : BaseEntityWrapper<SectionHierarchyResponse>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public SectionHierarchyResponseViewModel(SectionHierarchyResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Gives "code - name" when a code is present, for example "A1" and "Hull" give "A1 -
        /// Hull". A null or whitespace-only code gives the name alone. The code and name setters
        /// notify only their own properties, so bindings to Section are not told when either
        /// changes.
        /// </summary>
        public string Section => !string.IsNullOrWhiteSpace(SectionCode) ? $"{SectionCode} - {SectionName}" : SectionName;

        public string SectionId
        {
            get
            {
                return Entity != null ? Entity.SectionId : default(string);
            }

            set
            {
                // If no entity is wrapped, the value is dropped and no notification is raised. The
                // same holds for every setter here.
                if (Entity != null)
                {
                    // Only a differing value reaches the entity and the dirty tracking. The
                    // notification below still fires on an equal value.
                    if (!Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionId);
                }
            }
        }

        public string SectionName
        {
            get
            {
                return Entity != null ? Entity.SectionName : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionName);
                }
            }
        }

        public string SectionParentId
        {
            get
            {
                // SectionParentId is passed through as it is, and nothing here checks it against
                // SectionId or any other row.
                return Entity != null ? Entity.SectionParentId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionParentId, value))
                    {
                        Entity.SectionParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionParentId);
                }
            }
        }

        public string SectionCode
        {
            get
            {
                return Entity != null ? Entity.SectionCode : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionCode, value))
                    {
                        Entity.SectionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionCode);
                }
            }
        }

        /// <summary>
        /// The getter returns null when there is no entity, so a missing sequence and a missing
        /// entity look the same to a binding.
        /// </summary>
        public Decimal? Sequence
        {
            get
            {
                return Entity != null ? Entity.Sequence : default(Decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals on decimals ignores scale, so writing 1.00 over a stored 1.0 counts
                    // as no change. The entity keeps 1.0 and nothing is marked dirty. Null against
                    // null also counts as equal.
                    if (!Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Sequence);
                }
            }
        }

        public Int32 Index
        {
            get
            {
                // With no entity this reads 0, which cannot be told apart from a real first
                // position.
                return Entity != null ? Entity.Index : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Index, value))
                    {
                        Entity.Index = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Index);
                }
            }
        }
    }
}
