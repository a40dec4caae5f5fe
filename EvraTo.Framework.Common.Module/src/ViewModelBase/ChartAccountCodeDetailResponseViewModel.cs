/*
 * Wraps a ChartAccountCodeDetailResponse for binding. Nine properties are editable through the
 * same path as the other wrappers: a read-through getter with a null default, and a setter that
 * writes and calls AddConditionalIsDirty only on a real change, then raises the property's
 * notification whenever an entity is present. ChartAccountDisplay is the exception: it has only a
 * getter, so it is never marked dirty or notified from this class. Auxiliries holds an object, so
 * edits made inside that object bypass the setter.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; every value lives on Entity, so whatever Entity holds is what
    /// all properties return.
    /// </summary>
    public class ChartAccountCodeDetailResponseViewModel : BaseEntityWrapper<ChartAccountCodeDetailResponse>
    {
        /// <summary>
        /// Updates the AccountId field value in Entity
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity == null ? null : Entity.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after any dirty mark, so listeners reacting to the notification see
                    // the entity already updated.
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// Updates the ChartDescription field value in Entity
        /// </summary>
        public string ChartDescription
        {
            get
            {
                return Entity == null ? null : Entity.ChartDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        /// <summary>
        /// Updates the ChartCurrencyType field value in Entity
        /// </summary>
        public ChartDetailCurrencyType? ChartCurrencyType
        {
            get
            {
                // Without an entity ChartCurrencyType reads as null rather than a member of the
                // enum, so views can tell no value from a real currency type.
                return Entity == null ? new ChartDetailCurrencyType?() : Entity.ChartCurrencyType;
            }
            set
            {
                if (Entity != null)
                {
                    // Enum values compare by value, so reassigning the current
                    // ChartDetailCurrencyType marks nothing dirty.
                    if (!Equals(Entity.ChartCurrencyType, value))
                    {
                        Entity.ChartCurrencyType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartCurrencyType);
                }
            }
        }

        /// <summary>
        /// Updates the ChartCurrencyId field value in Entity
        /// </summary>
        public string ChartCurrencyId
        {
            get
            {
                // ChartCurrencyId and ChartCurrencyType are set separately; neither setter adjusts
                // the other.
                return Entity == null ? null : Entity.ChartCurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartCurrencyId, value))
                    {
                        Entity.ChartCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartCurrencyId);
                }
            }
        }

        /// <summary>
        /// Updates the ChartPosting field value in Entity
        /// </summary>
        public string ChartPosting
        {
            get
            {
                return Entity == null ? null : Entity.ChartPosting;
            }
            set
            {
                if (Entity != null)
                {
                    // ChartPosting and ChartType are plain strings compared exactly, so a change
                    // of letter case alone counts as an edit.
                    if (!Equals(Entity.ChartPosting, value))
                    {
                        Entity.ChartPosting = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartPosting);
                }
            }
        }

        /// <summary>
        /// Updates the ChartType field value in Entity
        /// </summary>
        public string ChartType
        {
            get
            {
                return Entity == null ? null : Entity.ChartType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartType);
                }
            }
        }

        /// <summary>
        /// Updates the ChartHeaderId field value in Entity
        /// </summary>
        public string ChartHeaderId
        {
            get
            {
                return Entity == null ? null : Entity.ChartHeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Updates the ChartDetailParentId field value in Entity
        /// </summary>
        public string ChartDetailParentId
        {
            get
            {
                return Entity == null ? null : Entity.ChartDetailParentId;
            }
            set
            {
                if (Entity != null)
                {
                    // The three ids are stored independently; nothing here checks that
                    // ChartDetailParentId differs from ChartDetailId or that either belongs to
                    // ChartHeaderId.
                    if (!Equals(Entity.ChartDetailParentId, value))
                    {
                        Entity.ChartDetailParentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailParentId);
                }
            }
        }

        /// <summary>
        /// Updates the ChartDetailId field value in Entity
        /// </summary>
        public string ChartDetailId
        {
            get
            {
                return Entity == null ? null : Entity.ChartDetailId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDetailId, value))
                    {
                        Entity.ChartDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailId);
                }
            }
        }

        /// <summary>
        /// Gets the ChartAccountDisplay field value from Entity
        /// </summary>
        public string ChartAccountDisplay
        {
            get
            {
                // No setter here raises a notification for ChartAccountDisplay, so changing
                // AccountId, ChartDescription or any other field does not by itself refresh
                // bindings to it.
                return Entity == null ? null : Entity.ChartAccountDisplay;
            }
        }

        /// <summary>
        /// Updates the Auxiliries field value in Entity
        /// </summary>
        public ApplicableAccountAuxiliaries Auxiliries
        {
            get
            {
                // Changes made to members of the returned object do not pass through the setter
                // below, so they trigger no AddConditionalIsDirty call or notification here.
                return Entity == null ? null : Entity.Auxiliries;
            }
            set
            {
                if (Entity != null)
                {
                    // Whether assigning another ApplicableAccountAuxiliaries instance counts as a
                    // change depends on that type's Equals; under default reference equality, a
                    // new instance with identical content still marks dirty.
                    if (!Equals(Entity.Auxiliries, value))
                    {
                        Entity.Auxiliries = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Auxiliries);
                }
            }
        }
    }
}
