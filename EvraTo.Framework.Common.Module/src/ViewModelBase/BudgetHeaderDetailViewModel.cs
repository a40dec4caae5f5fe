/*
 * Wraps one budget header detail entity so its fields can be bound and edited, and offers a
 * command that opens the budget's vessel. Every property reads from and writes to the wrapped
 * Entity; there is no separate copy of the data. When Entity is null, getters return the type's
 * default and setters do nothing. When a value really changes, the setter writes it to the entity
 * and calls AddConditionalIsDirty. Whenever an entity exists, the setter raises a change
 * notification, even if the value did not change. The navigation command reads VesselId through
 * the same wrapper, so it always uses the entity's current value.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity type is fixed by the generic argument, and Entity is reached through the base
    /// wrapper, so this class only adds a typed property surface over that object.
    /// </summary>
    public class BudgetHeaderDetailViewModel : BaseEntityWrapper<Contracts.Custom.Budget.BudgetHeaderDetail>
    {

        /// <summary>
        /// This field stays null until the first read of NavigateToVesselCommand, so a view model
        /// that is never bound to a navigation control never builds a command.
        /// </summary>
        private RelayCommand _navigateToVesselCommand;
        public RelayCommand NavigateToVesselCommand
        {
            get
            {
                // The null-coalescing assignment builds the command once and caches it, so every
                // later read returns the same instance. No can-execute delegate is passed, so the
                // command itself always reports it can run, and the VesselId check lives inside
                // NavigateToVessel instead.
                return _navigateToVesselCommand ?? (_navigateToVesselCommand = new RelayCommand(NavigateToVessel));
            }
        }
        /// <summary>
        /// Hands navigation to the vessel module through VMService, using the VesselId currently
        /// held by the entity. It has no effect when there is no usable id.
        /// </summary>
        private void NavigateToVessel()
        {
            // IsNullOrWhiteSpace filters out null, "" and "   " alike. When Entity is null,
            // VesselId returns null, so a wrapper with no entity also does nothing here.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // The id is passed exactly as stored, with no trimming. The two false flags are
                // passed as literals and never vary with the entity.
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselId, false, false);
            }

        }


        /// <summary>
        /// This is the first of many properties that follow one shape: a null-guarded getter, and a
        /// setter that compares, writes, marks dirty and then notifies. A change to one of them
        /// should normally be copied to the rest.
        /// </summary>
        public string BidRequestNumber
        {
            get
            {
                // For a string the default is null. A bound view therefore sees null both when the
                // field is empty and when no entity is attached.
                return Entity != null ? Entity.BidRequestNumber : default;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so setting "B-1" over "B-1" is not
                    // a change. null and "" are different values, though, so clearing a null field
                    // to "" writes it and marks the wrapper dirty.
                    if (!object.Equals(Entity.BidRequestNumber, value))
                    {
                        Entity.BidRequestNumber = value;
                        // AddConditionalIsDirty runs only on an actual change. Re-assigning the
                        // same value, as a binding does after focus loss, leaves the dirty state
                        // alone.
                        AddConditionalIsDirty();
                    }

                    // This runs outside the equality check, so the notification fires on every
                    // assignment once an entity exists. It is skipped completely when Entity is
                    // null.
                    RaisePropertyChanged(() => BidRequestNumber);
                }
            }
        }

        public string VesselSubType
        {
            get
            {
                return Entity != null ? Entity.VesselSubType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselSubType, value))
                    {
                        Entity.VesselSubType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselSubType);
                }
            }
        }

        /// <summary>
        /// Identifier fields go through the same dirty tracking as descriptive ones, so overwriting
        /// BudgetId counts as an edit of the header.
        /// </summary>
        public string BudgetId
        {
            get
            {
                return Entity != null ? Entity.BudgetId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetId, value))
                    {
                        Entity.BudgetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetId);
                }
            }
        }
        /// <summary>
        /// BudgetStatusId and BudgetStatus are stored independently. Setting one does not update
        /// the other or raise a notification for it.
        /// </summary>
        public string BudgetStatusId
        {
            get
            {
                return Entity != null ? Entity.BudgetStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetStatusId, value))
                    {
                        Entity.BudgetStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetStatusId);
                }
            }
        }
        public string BudgetStatus
        {
            get
            {
                return Entity != null ? Entity.BudgetStatus : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetStatus, value))
                    {
                        Entity.BudgetStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetStatus);
                }
            }
        }
        public string BudgetName
        {
            get
            {
                return Entity != null ? Entity.BudgetName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetName, value))
                    {
                        Entity.BudgetName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetName);
                }
            }
        }
        /// <summary>
        /// ClientName belongs to the budget itself and is a separate field from VesselClientName
        /// further down. Each has its own storage and its own notification.
        /// </summary>
        public string ClientName
        {
            get
            {
                return Entity != null ? Entity.ClientName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        public string ManagementType
        {
            get
            {
                return Entity != null ? Entity.ManagementType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementType);
                }
            }
        }
        public string BudgetType
        {
            get
            {
                return Entity != null ? Entity.BudgetType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetType, value))
                    {
                        Entity.BudgetType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetType);
                }
            }
        }
        /// <summary>
        /// Currency is a plain string that is neither checked nor normalised here, so "usd" and
        /// "USD" count as different values and as a change.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string TradingArea
        {
            get
            {
                return Entity != null ? Entity.TradingArea : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TradingArea, value))
                    {
                        Entity.TradingArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TradingArea);
                }
            }
        }
        public string BidRequestStatusId
        {
            get
            {
                return Entity != null ? Entity.BidRequestStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestStatusId, value))
                    {
                        Entity.BidRequestStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BidRequestStatusId);
                }
            }
        }
        /// <summary>
        /// For a nullable enum, object.Equals treats two nulls as equal. Moving from null to a
        /// status, or back, is a change, and setting the same status twice is not.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.BidRequestStatus? BidRequestStatus
        {
            get
            {
                // The ternary is inverted compared with the string getters but gives the same
                // result: null when no entity is attached.
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.BidRequestStatus?) : Entity.BidRequestStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestStatus, value))
                    {
                        Entity.BidRequestStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BidRequestStatus);
                }
            }
        }
        /// <summary>
        /// ManagementTypeId and ManagementType are separate fields, so keeping the id and its text
        /// in step is up to the caller.
        /// </summary>
        public string ManagementTypeId
        {
            get
            {
                return Entity != null ? Entity.ManagementTypeId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementTypeId, value))
                    {
                        Entity.ManagementTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementTypeId);
                }
            }
        }
        public string ChartHeaderId
        {
            get
            {
                return Entity != null ? Entity.ChartHeaderId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        public string ChartHeaderDescription
        {
            get
            {
                return Entity != null ? Entity.ChartHeaderDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderDescription, value))
                    {
                        Entity.ChartHeaderDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderDescription);
                }
            }
        }
        public string BudgetChartHeaderId
        {
            get
            {
                return Entity != null ? Entity.BudgetChartHeaderId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetChartHeaderId, value))
                    {
                        Entity.BudgetChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetChartHeaderId);
                }
            }
        }
        /// <summary>
        /// BudgetYear is a non-nullable int, so with no entity the getter returns 0, which cannot
        /// be told apart from a stored 0.
        /// </summary>
        public int BudgetYear
        {
            get
            {
                return Entity != null ? Entity.BudgetYear : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The int is boxed for object.Equals and compared by value, so setting 7 over
                    // 7 does not mark the wrapper dirty.
                    if (!object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }
        /// <summary>
        /// Unlike BudgetYear, this nullable int returns null when there is no entity, so a missing
        /// entity and a missing projection year look the same.
        /// </summary>
        public int? BudgetProjectionYear
        {
            get
            {
                return Entity == null ? default(int?) : Entity.BudgetProjectionYear;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetProjectionYear, value))
                    {
                        Entity.BudgetProjectionYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetProjectionYear);
                }
            }
        }
        /// <summary>
        /// The colour is kept as an opaque string. This class does no parsing or conversion, so any
        /// format the view expects must already be in the entity.
        /// </summary>
        public string BudgetStatusBackColor
        {
            get
            {
                return Entity != null ? Entity.BudgetStatusBackColor : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetStatusBackColor, value))
                    {
                        Entity.BudgetStatusBackColor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetStatusBackColor);
                }
            }
        }
        /// <summary>
        /// The fore colour is independent of the back colour. Setting one does not notify bindings
        /// of the other.
        /// </summary>
        public string BudgetStatusForeColor
        {
            get
            {
                return Entity != null ? Entity.BudgetStatusForeColor : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetStatusForeColor, value))
                    {
                        Entity.BudgetStatusForeColor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetStatusForeColor);
                }
            }
        }

        /// <summary>
        /// This nullable int is compared boxed, like the other nullables: null to null is not a
        /// change, and null to 0 is.
        /// </summary>
        public int? BudgetSpecification
        {
            get
            {
                return Entity == null ? default(int?) : Entity.BudgetSpecification;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSpecification, value))
                    {
                        Entity.BudgetSpecification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetSpecification);
                }
            }
        }

        /// <summary>
        /// CoyId uses the same guarded, dirty-tracking pattern as the rest, with no extra rules.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// The vessel-prefixed properties from here on hold vessel details stored on the budget
        /// entity. Editing them changes only this entity, not any vessel record.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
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

        /// <summary>
        /// The IMO number is a string, so leading zeros or spaces are kept as given and count
        /// toward the equality check.
        /// </summary>
        public string VesselImoNumber
        {
            get
            {
                return Entity != null ? Entity.VesselImoNumber : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselImoNumber, value))
                    {
                        Entity.VesselImoNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselImoNumber);
                }
            }
        }

        public string VesselClientName
        {
            get
            {
                return Entity != null ? Entity.VesselClientName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselClientName, value))
                    {
                        Entity.VesselClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselClientName);
                }
            }
        }

        public string VesselOfficeName
        {
            get
            {
                return Entity != null ? Entity.VesselOfficeName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOfficeName, value))
                    {
                        Entity.VesselOfficeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselOfficeName);
                }
            }
        }

        /// <summary>
        /// VesselManagementTypeId is separate from the budget's own ManagementTypeId above.
        /// Changing one does not touch the other.
        /// </summary>
        public string VesselManagementTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselManagementTypeId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementTypeId, value))
                    {
                        Entity.VesselManagementTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagementTypeId);
                }
            }
        }

        public string VesselManagementTypeDesc
        {
            get
            {
                return Entity != null ? Entity.VesselManagementTypeDesc : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementTypeDesc, value))
                    {
                        Entity.VesselManagementTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagementTypeDesc);
                }
            }
        }

        /// <summary>
        /// VesselCurrency is stored beside the budget's Currency with no link between them.
        /// </summary>
        public string VesselCurrency
        {
            get
            {
                return Entity != null ? Entity.VesselCurrency : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCurrency, value))
                    {
                        Entity.VesselCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCurrency);
                }
            }
        }

        /// <summary>
        /// NavigateToVessel reads VesselId at the moment it runs, so a new id takes effect on the
        /// next command execution with no rebuild of the command.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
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

                    // Raising this notification does not re-query the navigation command, because
                    // the command was built without a can-execute delegate.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// This property has a setter but no getter, so callers can write the value through the
        /// wrapper but never read it back.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.BudgetBidRequestType BidRequestType
        {
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestType, value))
                    {
                        Entity.BidRequestType = value;
                        AddConditionalIsDirty();
                    }

                    // Because there is no getter, this uses nameof instead of the expression form
                    // used by the other properties, which would need to read the property.
                    RaisePropertyChanged(nameof(BidRequestType));
                }
            }
        }

        /// <summary>
        /// WatId follows the common pattern: no change and no dirty mark when the value is equal,
        /// and a notification whenever an entity is present.
        /// </summary>
        public string WatId
        {
            get
            {
                return Entity != null ? Entity.WatId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WatId, value))
                    {
                        Entity.WatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WatId);
                }
            }
        }

    }
}
