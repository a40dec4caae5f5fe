/*
 * Wraps a hazardous-occurrence report entity for data binding. Each editable property reads from
 * the wrapped entity and writes back to it, and the wrapper is marked dirty only when a value
 * actually changes. When there is no entity, the getters return null, zero or false and the
 * setters do nothing. Two more flags, a checked state that tells an owner through a callback and
 * an enabled flag, are view state only and never touch the entity.
 */
using System;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HazOccReportViewModel : BaseEntityWrapper<HazOccReport>
    {
        /// <summary>
        /// Wraps an existing entity with dirty marking switched on by default. The third base
        /// argument is false here, while the constructors that create a new entity pass true.
        /// </summary>
        public HazOccReportViewModel(HazOccReport entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public HazOccReportViewModel(HazOccReport entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        private bool _isChecked;
        /// <summary>
        /// Holds the single callback an owner assigns. It runs only when IsChecked really changes,
        /// not on every set.
        /// </summary>
        public Action IsCheckedChanged;

        #region Properties

        public string ReportTypeId
        {
            get => Entity?.ReportTypeId;
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change, but the notification below is
                    // raised on every set, even when the same value is written again.
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        public string Identifier
        {
            get => Entity?.Identifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string LongDescription
        {
            get => Entity?.LongDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }

        public string Hint
        {
            get => Entity?.Hint;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hint, value))
                    {
                        Entity.Hint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hint);
                }
            }
        }

        public int Order
        {
            // With no entity, the order reads as 0.
            get => Entity?.Order ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Order, value))
                    {
                        Entity.Order = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Order);
                }
            }
        }

        public bool EnableLinkChildReport
        {
            get => Entity?.EnableLinkChildReport ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnableLinkChildReport, value))
                    {
                        Entity.EnableLinkChildReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnableLinkChildReport);
                }
            }
        }

        /// <summary>
        /// Derived and read-only. For Description "fire" and LongDescription "Engine room fire" it
        /// gives "FIRE - Engine room fire", and a blank Description leaves just the long
        /// description. The Description and LongDescription setters raise only their own
        /// notifications, not one for Title.
        /// </summary>
        public string Title => (!string.IsNullOrWhiteSpace(Description) ? Description.ToUpper() + " - " : string.Empty) + LongDescription;
        #endregion

        #region Methods
        private void RaiseIsCheckedChanged()
        {
            IsCheckedChanged?.Invoke();
        }

        public HazOccReportViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh HazOccReport to wrap and passes true as the third base argument, where
        /// the entity-wrapping constructors pass false.
        /// </summary>
        public HazOccReportViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HazOccReport(), context, true, isStartMarkingDirty, true)
        {
        }
        #endregion

        /// <summary>
        /// Checked state of the report type in the picker; a real change invokes IsCheckedChanged.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set returns true only when the stored value changed, so writing the same state
                // again does not invoke IsCheckedChanged.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    RaiseIsCheckedChanged();
                }
            }
        }

        /// <summary>
        /// Starts enabled. It is view state only and is never written to the entity.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
    }
}
