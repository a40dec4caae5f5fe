/*
 * Presents a VesselManagementDetailForUserFleet entity to the UI, mapping vessel, accounting
 * company, management and office identifiers and names onto properties that read and write the
 * wrapped Entity. Each entity-backed setter drops the call when Entity is null. Otherwise it
 * copies the value and calls AddConditionalIsDirty only when the value differs, then raises
 * PropertyChanged. Two flags, IsDeleted and IsAlreadyMap, live only in this view model. One
 * constructor seeds IsAlreadyMap from a caller-supplied value after wrapping the entity, and the
 * others wrap a supplied entity or create an empty one.
 */
using System;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>  
    /// This class is a wrapper class for VesselManagementDetailForUserFleet entity class. It contains Model object for VesselManagementDetailForUserFleet entity with respect 
    /// to its getter and setter properties portraying the screen layout. 
    /// 
    /// Validation rules are also put here to implement data validations on entities properties if any  
    /// </summary>
    public class VesselManagementDetailForUserFleetViewModel : BaseEntityWrapper<VesselManagementDetailForUserFleet>
    {
        /// <summary>
        /// Backing fields for the two flags that live only in the view model and are not stored on
        /// Entity.
        /// </summary>
        private bool _isDeleted;

        private bool _isAlreadyMap;

        /// <summary>
        /// Plain property: setting it raises no PropertyChanged and does not call
        /// AddConditionalIsDirty, so a bound view only picks up the value when it next reads it.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        /// <summary>
        /// Same plain pattern as IsDeleted. It can be set here or through the constructor's
        /// isVesselAlreadyMapped argument.
        /// </summary>
        public bool IsAlreadyMap
        {
            get { return _isAlreadyMap; }
            set { _isAlreadyMap = value; }
        }

        #region STRING PROPERTY

        /// <summary>
        /// Every identifier here is a string, so object.Equals makes a case-sensitive ordinal
        /// comparison. Changing "ab" to "AB" counts as a change and marks the entity dirty, while
        /// assigning an identical string does not.
        /// </summary>
        public string FleetVesselId
        {
            get
            {
                return Entity == null ? null : Entity.FleetVesselId;
            }

            set
            {
                // Setting the property while Entity is null changes nothing and raises no
                // notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetVesselId, value))
                    {
                        Entity.FleetVesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment made while Entity is present, including ones that
                    // leave the value unchanged.
                    RaisePropertyChanged(() => FleetVesselId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string AccountingCompanyId
        {
            get
            {
                // AccountingCompanyId, VesselManagementId and VesselId follow the same string
                // pattern. Each raises PropertyChanged under its own name only, and no related
                // name property is refreshed.
                return Entity == null ? null : Entity.AccountingCompanyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string VesselManagementId
        {
            get
            {
                return Entity == null ? null : Entity.VesselManagementId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        #endregion

        #region UNIQUEIDENTIFIER PROPERTY

        /// <summary>
        /// The office id is a string compared as text, and this setter does no Guid parsing or
        /// format check.
        /// </summary>
        public string PurchasingOfficeId
        {
            get
            {
                return Entity == null ? null : Entity.PurchasingOfficeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchasingOfficeId, value))
                    {
                        Entity.PurchasingOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchasingOfficeId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string PurchasingOfficeName
        {
            get
            {
                return Entity == null ? null : Entity.PurchasingOfficeName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchasingOfficeName, value))
                    {
                        Entity.PurchasingOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchasingOfficeName);
                }
            }
        }

        #endregion

        #region UNIQUEIDENTIFIER PROPERTY

        /// <summary>
        /// As with PurchasingOfficeId, an empty or null string is stored as given, since the setter
        /// has no validation.
        /// </summary>
        public string TechnicalOfficeId
        {
            get
            {
                return Entity == null ? null : Entity.TechnicalOfficeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeId, value))
                    {
                        Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string TechnicalOfficeName
        {
            get
            {
                return Entity == null ? null : Entity.TechnicalOfficeName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeName);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Always passes false as the third base argument and true for isStartMarkingDirty. The
        /// context-only constructors instead create a new entity, pass true as the third argument,
        /// and let the caller choose isStartMarkingDirty.
        /// </summary>
        public VesselManagementDetailForUserFleetViewModel(VesselManagementDetailForUserFleet entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Runs the two-argument constructor first and then writes the backing field directly, so
        /// no PropertyChanged is raised for IsAlreadyMap.
        /// </summary>
        public VesselManagementDetailForUserFleetViewModel(VesselManagementDetailForUserFleet entity, INavigationContext context, bool isVesselAlreadyMapped)
            : this(entity, context)
        {
            _isAlreadyMap = isVesselAlreadyMapped;
        }

        public VesselManagementDetailForUserFleetViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created VesselManagementDetailForUserFleet, so every entity-backed
        /// property starts at whatever that type's constructor leaves.
        /// </summary>
        public VesselManagementDetailForUserFleetViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementDetailForUserFleet(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor and supplies no entity or context. Both flags
        /// start false.
        /// </summary>
        public VesselManagementDetailForUserFleetViewModel()
        {
        }

        #endregion
    }
}
