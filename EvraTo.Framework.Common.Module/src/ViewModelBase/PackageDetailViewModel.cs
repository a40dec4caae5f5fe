/*
 * Wraps a replication PackageDetail entity for data binding, exposing each of its fields as a
 * property that reads from and writes to the wrapped entity. Every setter follows one pattern: do
 * nothing without an entity, write and call AddConditionalIsDirty only when the value differs,
 * then raise a change notification. Construction passes the entity to the base wrapper and then
 * runs OnInitialised. OnInitialised may replace a blank package name with a placeholder and then
 * registers validation rules for PackageId and SiteId.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Linq.Expressions;


using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.Replication;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; all state lives in the entity passed to the base class, so the
    /// properties below are views over that object.
    /// </summary>
    public class PackageDetailViewModel : BaseEntityWrapper<PackageDetail>
    {
        /// <summary>
        /// The getter returns 0 when there is no entity. The setter is then a complete no-op: the
        /// value is dropped and no notification is raised.
        /// </summary>
        public long PackageId
        {
            get { return (Entity != null) ? Entity.PackageId : 0; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals boxes both values and compares them by value, so
                    // writing the current PackageId again does not reach AddConditionalIsDirty.
                    if (!Equals(Entity.PackageId, value))
                    {
                        Entity.PackageId = value;
                        AddConditionalIsDirty();
                    }
                    // This is outside the equality check, so PropertyChanged fires on every set
                    // while an entity exists, even when the value did not change.
                    RaisePropertyChanged(() => PackageId);
                }
            }
        }

        public int PackageNumber
        {
            get { return (Entity != null) ? Entity.PackageNumber : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageNumber, value))
                    {
                        Entity.PackageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageNumber);
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty string, without an entity.
        /// </summary>
        public string PackageName
        {
            get { return (Entity != null) ? Entity.PackageName : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively here, so changing "abc" to
                    // "ABC" counts as a change and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.PackageName, value))
                    {
                        Entity.PackageName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageName);
                }
            }
        }

        public int SiteId
        {
            get { return (Entity != null) ? Entity.SiteId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public int LogStatusId
        {
            get { return (Entity != null) ? Entity.LogStatusId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogStatusId, value))
                    {
                        Entity.LogStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogStatusId);
                }
            }
        }

        /// <summary>
        /// For nullable values, object.Equals treats null to null as unchanged. Null to a date, or
        /// one date to another, counts as a change.
        /// </summary>
        public DateTime? DateCreated
        {
            get { return (Entity != null) ? Entity.DateCreated : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateCreated, value))
                    {
                        Entity.DateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCreated);
                }
            }
        }

        public DateTime? DateReceived
        {
            get { return (Entity != null) ? Entity.DateReceived : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateReceived);
                }
            }
        }

        /// <summary>
        /// Unlike SiteId or PackageNumber, an absent entity and a stored null both read as null, so
        /// the two cases cannot be told apart through this property.
        /// </summary>
        public int? PackageSize
        {
            get { return (Entity != null) ? Entity.PackageSize : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageSize, value))
                    {
                        Entity.PackageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSize);
                }
            }
        }

        public int? NumberOfRecords
        {
            get { return (Entity != null) ? Entity.NumberOfRecords : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfRecords, value))
                    {
                        Entity.NumberOfRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfRecords);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this text against enum descriptions, so its exact wording decides
        /// whether the placeholder name is applied.
        /// </summary>
        public string LogStatus
        {
            get { return (Entity != null) ? Entity.LogStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogStatus, value))
                    {
                        Entity.LogStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogStatus);
                }
            }
        }

        public DateTime? PackageDate
        {
            get { return (Entity != null) ? Entity.PackageDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageDate, value))
                    {
                        Entity.PackageDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageDate);
                }
            }
        }

        /// <summary>
        /// The id and the PackageType text below are independent properties. Setting one does not
        /// update the other, so callers must keep them consistent.
        /// </summary>
        public int PackageTypeId
        {
            get { return (Entity != null) ? Entity.PackageTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageTypeId, value))
                    {
                        Entity.PackageTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageTypeId);
                }
            }
        }

        public string PackageType
        {
            get { return (Entity != null) ? Entity.PackageType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageType, value))
                    {
                        Entity.PackageType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageType);
                }
            }
        }

        /// <summary>
        /// No range check is applied, so negative counts are stored as given.
        /// </summary>
        public int? ResendCount
        {
            get { return (Entity != null) ? Entity.ResendCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResendCount, value))
                    {
                        Entity.ResendCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResendCount);
                }
            }
        }

        public DateTime? PackageTransferedDate
        {
            get { return (Entity != null) ? Entity.PackageTransferedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageTransferedDate, value))
                    {
                        Entity.PackageTransferedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageTransferedDate);
                }
            }
        }

        public DateTime? PackageProcessedDate
        {
            get { return (Entity != null) ? Entity.PackageProcessedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageProcessedDate, value))
                    {
                        Entity.PackageProcessedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageProcessedDate);
                }
            }
        }

        public int? PackageSubTypeId
        {
            get { return (Entity != null) ? Entity.PackageSubTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageSubTypeId, value))
                    {
                        Entity.PackageSubTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSubTypeId);
                }
            }
        }

        public string Remarks
        {
            get { return (Entity != null) ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor, after the base constructor has finished. The name
        /// substitution happens before the rules are registered.
        /// </summary>
        private void OnInitialised()
        {
            // Example: a PackageName of "  " with LogStatus equal to the Awaiting or InProgress
            // description becomes "Missing Package". Any other status leaves the blank name. The
            // write goes through the PackageName setter, so it raises PropertyChanged even when
            // the name is kept. When the name is replaced, it also calls AddConditionalIsDirty
            // during construction.
            PackageName = (string.IsNullOrWhiteSpace(PackageName) && (LogStatus == EnumsHelper.GetDescription(PackageInStatus.Awaiting) || LogStatus == EnumsHelper.GetDescription(PackageInStatus.InProgress))) ? "Missing Package" : PackageName;

            // Registered last, so the rules see the entity as left by the name substitution.
            CreateValidtionRules();
        }

        #region Validation Rules
        /// <summary>
        /// Create validation rules
        /// </summary>
        private void CreateValidtionRules()
        {
            // Each rule pairs a property expression with a delegate that is evaluated later and
            // reads the current property value at that time.
            AddPropertyValidation(() => PackageId, () =>
            {
                string error = string.Empty;

                // Zero counts as missing, as do negative ids. With no entity the getter yields 0,
                // so this rule returns the message.
                if ((PackageId <= 0))
                {
                    error = "Package Number is mandatory.";
                }

                // Returns string.Empty when PackageId is positive, otherwise the message text.
                return error;
            });

            AddPropertyValidation(() => SiteId, () =>
            {
                string error = string.Empty;
                // Example: SiteId 0 (the default, or no entity) gives the message. SiteId 5 gives
                // string.Empty.
                if ((SiteId <= 0))
                {
                    error = "Vessel is mandatory.";
                }

                return error;
            });
        }
        #endregion

        /// <summary>
        /// Convenience overload that forwards with isStartMarkingDirty set to true.
        /// </summary>
        public PackageDetailViewModel(PackageDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised is called here rather than from the shorter overload, so both constructors
        /// run it exactly once.
        /// </summary>
        public PackageDetailViewModel(PackageDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
