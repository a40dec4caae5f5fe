/*
 * Wraps one accounting company record, an EntAccCompResponse, so that its identifier, name,
 * status, chart header, base currency, inactive flag and source location can be bound and edited.
 * Each setter checks that an entity is attached and compares with object.Equals. Only a different
 * value is written to the entity and followed by AddConditionalIsDirty, and PropertyChanged comes
 * last. The constructors pass named arguments to the base, and every constructor that takes an
 * entity or creates one passes validateOnPropertyChanged true. Passing an existing entity sets
 * isNew to false, and creating one sets it to true.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wraps one accounting company record for binding. Every entity-backed property follows the
    /// same rule: when no Entity is present, reads return null or the type default and writes are
    /// ignored.
    /// </summary>
    public partial class EntAccCompResponseViewModel : BaseEntityWrapper<EntAccCompResponse>
    {

        #region Entity Properties
        /// <summary>
        /// The entity is written and marked conditionally dirty only when the value differs, but
        /// PropertyChanged is raised on every set, even an unchanged one.
        /// </summary>
        public string AccCmpId
        {
            // The null-conditional read gives null when no entity is attached, so bindings show an
            // empty field rather than failing.
            get => Entity?.AccCmpId;
            set
            {
                if (Entity != null)
                {
                    // The comparison is by string value, so replacing null with an empty string
                    // counts as a change and is stored.
                    if (!object.Equals(Entity.AccCmpId, value))
                    {
                        Entity.AccCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpId);
                }
            }
        }

        public string AccCmpName
        {
            get => Entity?.AccCmpName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpName, value))
                    {
                        Entity.AccCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpName);
                }
            }
        }

        /// <summary>
        /// The status identifier and AccCmpStsDesc are separate fields, and setting one here leaves
        /// the other unchanged.
        /// </summary>
        public string AccCmpStsId
        {
            get => Entity?.AccCmpStsId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpStsId, value))
                    {
                        Entity.AccCmpStsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpStsId);
                }
            }
        }

        public string AccCmpStsDesc
        {
            get => Entity?.AccCmpStsDesc;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpStsDesc, value))
                    {
                        Entity.AccCmpStsDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpStsDesc);
                }
            }
        }

        /// <summary>
        /// Stored as given: this wrapper does no lookup or format check on the chart header value.
        /// </summary>
        public string ChrHdrId
        {
            get => Entity?.ChrHdrId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChrHdrId, value))
                    {
                        Entity.ChrHdrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChrHdrId);
                }
            }
        }

        /// <summary>
        /// The currency text is written exactly as supplied, without trimming or case change, so
        /// "usd" and "USD" count as different values.
        /// </summary>
        public string BseCur
        {
            get => Entity?.BseCur;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BseCur, value))
                    {
                        Entity.BseCur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BseCur);
                }
            }
        }

        public bool IsInActv
        {
            // With no entity this reads false, the default for bool.
            get => Entity != null ? Entity.IsInActv : default;
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed bools compared by value, so setting the same flag
                    // again only raises PropertyChanged.
                    if (!object.Equals(Entity.IsInActv, value))
                    {
                        Entity.IsInActv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInActv);
                }
            }
        }

        public string CoySourceLocation
        {
            // Like the other string properties, this reads null when no entity is attached.
            get => Entity?.CoySourceLocation;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoySourceLocation, value))
                    {
                        Entity.CoySourceLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoySourceLocation);
                }
            }
        }

        #endregion Entity Properties
        #region Other Properties
        #endregion Other Properties
        #region Constructor
        /// <summary>
        /// Passing an entity treats the record as existing (isNewItem false). Dirty marking starts
        /// immediately unless the overload below is given false.
        /// </summary>
        public EntAccCompResponseViewModel(EntAccCompResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        /// <summary>
        /// Passes validateOnPropertyChanged true to the base constructor, both for an existing
        /// entity and for a newly created one.
        /// </summary>
        public EntAccCompResponseViewModel(EntAccCompResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
        }

        /// <summary>
        /// Forwards to the creating overload with true, so dirty marking is on from the start.
        /// </summary>
        public EntAccCompResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        /// <summary>
        /// Creates an empty entity flagged as a new item.
        /// </summary>
        public EntAccCompResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new EntAccCompResponse(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }
        /// <summary>
        /// This constructor supplies no entity, so the entity-backed properties read as defaults.
        /// </summary>
        public EntAccCompResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor
    }
}
