/*
 * Wraps a port header entity to show three counts (advance notifications, inadequacies and
 * inadequacies awaiting action), each with a KPI colour, and opens environmental management
 * dialogs for them. The three counts live on the wrapped entity and mark it dirty when they
 * change. The port, vessel, country, date and user values are held only in this view model's own
 * fields. Each of the three commands builds a fresh parameter object from those fields and hands
 * it, with the navigation context, to the environmental management navigation service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortOtherHeaderDetailsViewModel : BaseEntityWrapper<Contracts.Custom.PortPlanning.PortOtherHeaderDetails>
    {
        /// <summary>
        /// Backing fields for the three CanOpen properties. Their setters store the value and raise
        /// PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        private bool _canOpenAdvancedNotificationDialog;
        private bool _canOpenInadequacyDialog;
        private bool _canOpenAwaitingInadequacy;
        /// <summary>
        /// Reads as 0 while no entity is attached. Setting a value while no entity is attached does
        /// nothing and raises no change notification.
        /// </summary>
        public int AdvanceNotificationCount
        {
            // The fallback to 0 means the view cannot tell a missing entity from a real count of
            // zero.
            get => Entity?.AdvanceNotificationCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed ints by value, so writing the same count
                    // again marks nothing dirty.
                    if (!System.Object.Equals(Entity.AdvanceNotificationCount, value))
                    {
                        Entity.AdvanceNotificationCount = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the count is unchanged, so a rebind still refreshes the
                    // view.
                    RaisePropertyChanged(() => AdvanceNotificationCount);
                }
            }
        }
        public int InadequacyCount
        {
            get => Entity?.InadequacyCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.InadequacyCount, value))
                    {
                        Entity.InadequacyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InadequacyCount);
                }
            }
        }
        public int AwaitingInadequacyCount
        {
            get => Entity?.AwaitingInadequacyCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.AwaitingInadequacyCount, value))
                    {
                        Entity.AwaitingInadequacyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingInadequacyCount);
                }
            }
        }

        /// <summary>
        /// These fields are local to the view model. Their setters neither write to the entity nor
        /// call AddConditionalIsDirty, so changing the port, vessel, country or dates never marks
        /// the record dirty. GetEnvironmentalManagementParameter is the only code here that reads
        /// them.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _posId;
        private string _portId;
        private string _portName;
        private string _vesselId;
        private string _countryCode;
        private string _countryName;
        private EvraTo.DataServices.Shared.Contracts.Common.User _loginBy;

        /// <summary>
        /// Each command is created on first access and cached, so every binding after that gets the
        /// same instance.
        /// </summary>
        private RelayCommand _openAdvancedNotificationDialogCommand;
        public RelayCommand OpenAdvancedNotificationDialogCommand => _openAdvancedNotificationDialogCommand ?? (_openAdvancedNotificationDialogCommand = new RelayCommand(OpenAdvancedNotificationDialog, CanOpenAdvancedNotificationDialog));

        private RelayCommand _openInadequacyDialogCommand;
        public RelayCommand OpenInadequacyDialogCommand => _openInadequacyDialogCommand ?? (_openInadequacyDialogCommand = new RelayCommand(OpenInadequacyDialog, CanOpenInadequacyDialog));

        private RelayCommand _openAwaitingInadequacyCommand;

        /// <summary>
        /// Runs OpenAwaitingInadequacy, which reaches the same inadequacy dialog as
        /// OpenInadequacyDialogCommand but with the pending filter on.
        /// </summary>
        public RelayCommand OpenAwaitingInadequacyCommand => _openAwaitingInadequacyCommand ?? (_openAwaitingInadequacyCommand = new RelayCommand(OpenAwaitingInadequacy, CanOpenAwaitingInadequacy));

        /// <summary>
        /// These starting colours apply until SetCountColor runs. Advance notifications start as
        /// Maintenance, and the two inadequacy counts start as Normal.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _advancedNotificationColor = KPI.Maintenance;
        private EvraTo.Framework.Common.Model.KPI _inadequacyColor = KPI.Normal;
        private EvraTo.Framework.Common.Model.KPI _awaitingInadequacyColor = KPI.Normal;
        /// <summary>
        /// Wraps an existing entity. The third base argument is false here. The constructor that
        /// builds a new entity passes true instead.
        /// </summary>
        public PortOtherHeaderDetailsViewModel(Contracts.Custom.PortPlanning.PortOtherHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called only after the base constructor has finished, so it runs once the base class
            // has received the entity and context.
            OnInitialised();
        }

        /// <summary>
        /// Creates an empty entity, so every count starts at 0.
        /// </summary>
        public PortOtherHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new Contracts.Custom.PortPlanning.PortOtherHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
            // Both constructors end with the same call, so any setup placed in OnInitialised
            // applies to new and wrapped entities alike.
            OnInitialised();
        }

        private void OpenInadequacyDialog()
        {
            // Built from the local port and vessel fields, so they should be set before the
            // command runs.
            var environmentalParameter = GetEnvironmentalManagementParameter();
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToInadequacyDialog(NavigationContext, environmentalParameter);
        }

        private void OpenAdvancedNotificationDialog()
        {
            var environmentalParameter = GetEnvironmentalManagementParameter();
            // The advance notification dialog gets the same parameter shape as the inadequacy
            // dialogs and differs only in the navigation method called.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAdvanceNotification(NavigationContext, environmentalParameter);
        }

        /// <summary>
        /// Opens the same dialog as OpenInadequacyDialog, but with the pending-inadequacy filter
        /// switched on.
        /// </summary>
        private void OpenAwaitingInadequacy()
        {
            var environmentalParameter = GetEnvironmentalManagementParameter();
            // Set on the freshly built object, after construction, because
            // GetEnvironmentalManagementParameter leaves this flag unset.
            environmentalParameter.ShowPendingInadequacy = true;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToInadequacyDialog(NavigationContext, environmentalParameter);
        }

        /// <summary>
        /// A fresh parameter object is built on every call, so changing one, such as setting
        /// ShowPendingInadequacy, does not affect the others.
        /// </summary>
        private ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter GetEnvironmentalManagementParameter()
        {
            // Every value is copied from the local fields at call time, so later edits to those
            // fields do not reach a dialog that is already open.
            var environmentalParameter = new ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter
            {
                VesselId = _vesselId,
                PortId = _portId,
                PortName = _portName,
                PosId = _posId,
                StartDate = _fromDate,
                ToDate = _toDate ?? DateTime.Now.Date.AddMonths(3),
                MenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Port
                },
                CountryCode = _countryCode,
                CountryName = _countryName,
                loginUser = _loginBy
            };
            return environmentalParameter;
        }

        /// <summary>
        /// Each colour is set only when its count is above zero. A zero count keeps whatever colour
        /// was already there. Nothing here sets a colour back, so a count that falls to zero keeps
        /// its earlier colour.
        /// </summary>
        private void SetCountColor()
        {
            // Only a strictly positive count changes a colour, so a negative count is treated like
            // zero and leaves the colour as it was.
            if (AdvanceNotificationCount > 0)
            {
                // A positive count switches advance notifications from their starting Maintenance
                // colour to Normal. The inadequacy counts go the opposite way, from Normal to
                // Maintenance.
                AdvancedNotificationColor = KPI.Normal;
            }
            if (InadequacyCount > 0)
            {
                InadequacyColor = KPI.Maintenance;
            }
            if (AwaitingInadequacyCount > 0)
            {
                AwaitingInadequacyColor = KPI.Maintenance;
            }
        }

        /// <summary>
        /// Leaving this null makes the parameter fall back to the three-month end date.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        /// <summary>
        /// Passed to the dialogs as PosId. The setter raises PropertyChanged without comparing with
        /// the old value.
        /// </summary>
        public string PosId
        {
            get { return _posId; }
            set
            {
                _posId = value;
                RaisePropertyChanged(() => PosId);
            }
        }

        public string PortId
        {
            get { return _portId; }
            set
            {
                _portId = value;
                RaisePropertyChanged(() => PortId);
            }
        }

        public string PortName
        {
            get { return _portName; }
            set
            {
                _portName = value;
                RaisePropertyChanged(() => PortName);
            }
        }

        /// <summary>
        /// Fills both the parameter's VesselId and the identifier of its port menu item.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string CountryCode
        {
            get { return _countryCode; }
            set
            {
                _countryCode = value;
                RaisePropertyChanged(() => CountryCode);
            }
        }

        public string CountryName
        {
            get { return _countryName; }
            set
            {
                _countryName = value;
                RaisePropertyChanged(() => CountryName);
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, so each positive count in
        /// SetCountColor notifies the view even when the colour is already the same.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AdvancedNotificationColor
        {
            get { return _advancedNotificationColor; }
            set
            {
                _advancedNotificationColor = value;
                RaisePropertyChanged(() => AdvancedNotificationColor);
            }
        }

        /// <summary>
        /// Starts as Normal and becomes Maintenance once SetCountColor sees a positive
        /// InadequacyCount.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI InadequacyColor
        {
            get { return _inadequacyColor; }
            set
            {
                _inadequacyColor = value;
                RaisePropertyChanged(() => InadequacyColor);
            }
        }

        /// <summary>
        /// Follows the same rule as InadequacyColor, driven by AwaitingInadequacyCount.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AwaitingInadequacyColor
        {
            get { return _awaitingInadequacyColor; }
            set
            {
                _awaitingInadequacyColor = value;
                RaisePropertyChanged(() => AwaitingInadequacyColor);
            }
        }

        /// <summary>
        /// Named as the can-execute check of OpenAdvancedNotificationDialogCommand. The setter
        /// raises PropertyChanged for this property only.
        /// </summary>
        public bool CanOpenAdvancedNotificationDialog
        {
            get { return _canOpenAdvancedNotificationDialog; }
            set
            {
                _canOpenAdvancedNotificationDialog = value;
                RaisePropertyChanged(() => CanOpenAdvancedNotificationDialog);
            }
        }

        public bool CanOpenInadequacyDialog
        {
            get { return _canOpenInadequacyDialog; }
            set
            {
                _canOpenInadequacyDialog = value;
                RaisePropertyChanged(() => CanOpenInadequacyDialog);
            }
        }

        public bool CanOpenAwaitingInadequacy
        {
            get { return _canOpenAwaitingInadequacy; }
            set
            {
                _canOpenAwaitingInadequacy = value;
                RaisePropertyChanged(() => CanOpenAwaitingInadequacy);
            }
        }
        /// <summary>
        /// Passed to the dialogs unchanged as StartDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Passed to the dialogs as their loginUser. It is stored and notified like the other local
        /// fields, with no dirty tracking.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.User LoginBy
        {
            get { return _loginBy; }
            set
            {
                _loginBy = value;
                RaisePropertyChanged(() => LoginBy);
            }
        }
    }
}
