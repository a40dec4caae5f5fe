/*
 * Wraps an OverdueContractResponse entity so its fields can be bound as properties that read from
 * and write to the entity. Every setter does nothing while Entity is null. Otherwise it writes the
 * value and calls AddConditionalIsDirty only when object.Equals finds a difference, and it raises
 * PropertyChanged either way. CrewFullName is rebuilt from the three name properties on every
 * read. Constructors either wrap a given entity or create a new OverdueContractResponse, passing
 * false or true as the base's third argument.
 */
using System;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OverdueContractResponseViewModel : BaseEntityWrapper<OverdueContractResponse>
    {
        #region Properties
        /// <summary>
        /// Writing the same id again skips AddConditionalIsDirty but still raises PropertyChanged,
        /// so bindings refresh even on a no-op write.
        /// </summary>
        public string PpcId
        {
            get { return Entity != null ? Entity.PpcId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings is an ordinal, case-sensitive comparison, so
                    // changing "abc" to "ABC" counts as a change and reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string CrwForeName
        {
            get { return Entity != null ? Entity.CrwForeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwForeName, value))
                    {
                        Entity.CrwForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwForeName);
                }
            }
        }

        public string CrwMiddleName
        {
            get { return Entity != null ? Entity.CrwMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwMiddleName, value))
                    {
                        Entity.CrwMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMiddleName);
                }
            }
        }

        public string CrwLastName
        {
            get { return Entity != null ? Entity.CrwLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwLastName, value))
                    {
                        Entity.CrwLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastName);
                }
            }
        }

        public DateTime? SetStartDate
        {
            // Returns null both when Entity is null and when the entity holds no date, so a caller
            // cannot tell the two cases apart from this value.
            get { return Entity == null ? null : Entity.SetStartDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares DateTime values by
                    // ticks only, so a date that differs only in its Kind is treated as unchanged
                    // and is not written.
                    if (!object.Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }

        public DateTime? SetEndDate
        {
            get { return Entity == null ? null : Entity.SetEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetEndDate, value))
                    {
                        Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetEndDate);
                }
            }
        }

        public DateTime? CcdEndDate
        {
            // Like the other date properties, this falls back to null when no entity is wrapped.
            get { return Entity == null ? null : Entity.CcdEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CcdEndDate, value))
                    {
                        Entity.CcdEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcdEndDate);
                }
            }
        }

        public bool CcdActive
        {
            // With no wrapped entity this reads as false, and assignments are silently dropped by
            // the setter below.
            get { return Entity != null ? Entity.CcdActive : false; }
            set
            {
                if (Entity != null)
                {
                    // Both operands are boxed bools, so this is a plain value comparison, and
                    // re-setting the same flag leaves dirty tracking untouched.
                    if (!object.Equals(Entity.CcdActive, value))
                    {
                        Entity.CcdActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcdActive);
                }
            }
        }

        public string RnkShortCode
        {
            get { return Entity != null ? Entity.RnkShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkShortCode, value))
                    {
                        Entity.RnkShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkShortCode);
                }
            }
        }

        public string RnkDescription
        {
            get { return Entity != null ? Entity.RnkDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkDescription, value))
                    {
                        Entity.RnkDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkDescription);
                }
            }
        }

        public string VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesName);
                }
            }
        }
        #endregion

        #region Derived Fields
        /// <summary>
        /// Read-only and recomputed on each access. None of the name setters raise a change for
        /// this property, so a binding to it is not notified when a name part changes.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // Example: Last "L", Fore "F", Middle "M" gives "L, F M". With Fore blank it gives
                // "L, M". With Middle null it gives "L, F " with a trailing space. With all three
                // null it gives "", because concatenating null adds nothing.
                return (!string.IsNullOrWhiteSpace(CrwLastName) ? CrwLastName + ", " : "")
                    + (!string.IsNullOrWhiteSpace(CrwForeName) ? CrwForeName + " " + CrwMiddleName : CrwMiddleName);
            }
        }
        #endregion

        #region Constructors.
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty through the
        /// three-argument overload.
        /// </summary>
        public OverdueContractResponseViewModel(OverdueContractResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes the caller's entity with false as the third base argument. The other base
        /// arguments are fixed, except isStartMarkingDirty.
        /// </summary>
        public OverdueContractResponseViewModel(OverdueContractResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public OverdueContractResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a fresh OverdueContractResponse and passes true as the third base argument,
        /// which is the only base argument that differs from the entity-taking constructor.
        /// </summary>
        public OverdueContractResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OverdueContractResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor. If Entity stays null, every getter returns
        /// null or false and every setter does nothing.
        /// </summary>
        public OverdueContractResponseViewModel() { }
        #endregion
    }
}
