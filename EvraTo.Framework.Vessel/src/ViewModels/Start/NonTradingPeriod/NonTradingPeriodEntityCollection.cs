/*
 * Listing of a vessel's non-trading periods with commands to add, edit, view and deactivate them.
 * Each command navigates to another screen with a dictionary holding VesselId, ParentId (this
 * collection's ID) and, for per-item actions, the selected item's VdiId. The constructor registers
 * for a bool message tokened with this ID, and a true message reloads the list; Cleanup
 * unregisters it. Refresh fetches the records through the core vessel service and appends one view
 * model per record. Enablement combines module security keys with item state: adding needs every
 * period inactive with an end date, while edit and deactivate need a selected period without one.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    public class NonTradingPeriodEntityCollection : BaseEntityCollection<VesselNonTradingPeriodDetailViewModel>
    {
        #region :: Properties ::

        /// <summary>
        /// Vessel whose periods are listed; when it is blank, Refresh fetches nothing and CanAdd
        /// returns false.
        /// </summary>
        private string _vesselId;

        private RelayCommand _viewNonTradingDetailCommand;
        public RelayCommand ViewNonTradingDetailCommand
        {
            get
            {
                // Created on first access and kept afterwards; RaiseCommandChanges re-queries
                // CanViewNonTradingPeriod.
                return _viewNonTradingDetailCommand ?? (_viewNonTradingDetailCommand = new RelayCommand(ViewNonTradingperiod, CanViewNonTradingPeriod));
            }
        }

        private RelayCommand _deactivateCommand;
        public RelayCommand DeactivateCommand
        {
            get { return _deactivateCommand ?? (_deactivateCommand = new RelayCommand(Deactivate, CanDeactivate)); }
        }

        #endregion

        #region :: Constructor & Destructor ::

        public NonTradingPeriodEntityCollection(INavigationContext navigationContext, string vesselId)
            : base(navigationContext)
        {
            // The message token is this.ID, the same value passed as ParentId to every screen this
            // collection opens.
            Messenger.Default.Register<bool>(this, this.ID, RefreshListing);

            _vesselId = vesselId;
        }

        /// <summary>
        /// Designer-only constructor; it adds one sample period in design mode and registers no
        /// message.
        /// </summary>
        public NonTradingPeriodEntityCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                INavigationContext nContext = NavigationContext.DesignContext();
                this.Add(
                    new VesselNonTradingPeriodDetailViewModel(
                        new VesselNonTradingPeriodDetail
                        {
                            EstimatedStartDate = new System.DateTime(2020, 6, 1),
                            EstimatedEndDate = new System.DateTime(2020, 10, 1),
                            MaxPostponementDays = 120,
                            UpdatedBy = "Jane Doe",
                            UpdatedOn = new System.DateTime(2020, 6, 1)
                        }, nContext));

            }
        }

        #endregion

        #region :: Overridden Methods ::

        /// <summary>
        /// Uses the token supplied by the caller. A blank vessel id, a cancellation, or a null or
        /// empty result adds nothing; otherwise each record is wrapped and appended with AddRange.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            this.AddIsBusy();

            List<VesselNonTradingPeriodDetail> data = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    data = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselNonTradingPeriodDetails(_vesselId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //silent catch
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                this.AddRange(data.Select(x => new VesselNonTradingPeriodDetailViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Re-evaluates the two commands this class owns, then lets the base re-evaluate its own.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ViewNonTradingDetailCommand != null)
            {
                this.ViewNonTradingDetailCommand.RaiseCanExecuteChanged();
            }

            if (this.DeactivateCommand != null)
            {
                this.DeactivateCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Example: with the permission and a vessel id, an empty list allows adding because All is
        /// true on no items; one active period, or one period without an estimated end date, makes
        /// All false and disables adding.
        /// </summary>
        protected override bool CanAdd()
        {
            return this.VMService.ModuleService.GetSecurityKey(
                "Vessel",
                "5C1AB9D5-21BC-4001-A308-2D7F83FC7547").Permission
                && !string.IsNullOrWhiteSpace(_vesselId) && Items != null && Items.All(x => !x.IsActive && x.EstimatedEndDate.HasValue);
        }

        protected override void ExecuteAdd()
        {
            var parameters = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "ParentId", this.ID }
                };

            this.VMService.ModuleNavigationService.Vessel.NavigateToAddEditNonTradingPeriod(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Editing is allowed only for a selected period with no estimated end date, which is the
        /// opposite of the end-date rule in CanAdd.
        /// </summary>
        protected override bool CanEdit()
        {
            return this.VMService.ModuleService.GetSecurityKey(
                "Vessel",
                "5C1AB9D5-21BC-4001-A308-2D7F83FC7547").Permission
                && this.SelectedItem != null && !this.SelectedItem.EstimatedEndDate.HasValue;
        }

        /// <summary>
        /// The VdiId is read from SelectedItem, which CanEdit has checked is not null; no VdiId key
        /// is what distinguishes an add from an edit in the parameters.
        /// </summary>
        protected override void ExecuteEdit(VesselNonTradingPeriodDetailViewModel item)
        {
            var parameters = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "ParentId", this.ID },
                    { "VdiId", this.SelectedItem.VdiId }
                };

            this.VMService.ModuleNavigationService.Vessel.NavigateToAddEditNonTradingPeriod(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Viewing needs only a selection and no security key.
        /// </summary>
        private bool CanViewNonTradingPeriod()
        {
            return this.SelectedItem != null;
        }

        private void ViewNonTradingperiod()
        {
            var parameters = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "ParentId", this.ID },
                    { "VdiId", this.SelectedItem.VdiId }
                };
            this.VMService.ModuleNavigationService.Vessel.NavigateToViewNonTradingPeriod(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Uses a different security key from add and edit, but the same end-date condition as
        /// CanEdit.
        /// </summary>
        private bool CanDeactivate()
        {
            return this.VMService.ModuleService.GetSecurityKey(
                    "Vessel",
                    "27AE5B1B-F47E-40F9-A8F1-5BFB650D5F16").Permission
                    && this.SelectedItem != null && !this.SelectedItem.EstimatedEndDate.HasValue;
        }

        private void Deactivate()
        {
            var parameters = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "ParentId", this.ID },
                    { "VdiId", this.SelectedItem.VdiId }
                };
            // Sends the same three parameters as view and edit, but opens the deactivate screen.
            this.VMService.ModuleNavigationService.Vessel.NavigateToDeactivateNonTradingPeriod(this.NavigationContext, parameters);
        }

        #endregion

        #region :: Functions ::

        /// <summary>
        /// A false message is ignored; true calls the parameterless Refresh inherited from the
        /// base.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            if (refresh)
            {
                this.Refresh();
            }
        }

        #endregion

        #region :: IDisposable ::

        /// <summary>
        /// Unregisters with the same token and handler used in the constructor so the messenger
        /// drops this instance. Clearing the command fields makes the getters create new commands
        /// if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshListing);
            this._viewNonTradingDetailCommand = null;
            this._deactivateCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
