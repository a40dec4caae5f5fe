/*
 * Wraps a country entry for port alert maintenance and tracks which of its ports are selected as a
 * list of port IDs. A command opens either a read-only port view or a port selection dialog,
 * depending on view mode, and passes the country and current selection; it then notifies the owner
 * through OnSelectionPortOpen. The selection drives the "selected/total" port text and the
 * partial-selection check. Cleanup unregisters the port-list message and clears all handlers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;
using telerik = Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.AlertMaintainer
{
    public partial class CountryPortResponseViewModel : BaseEntityWrapper<CountryPortResponse>
    {
        #region Events

        public Action SelectionChanged;
        public Action OnSelectionPortOpen;

        #endregion

        #region Fields
        /// <summary>
        /// Chooses which dialog OpenSelectPortDialog navigates to.
        /// </summary>
        private bool _isInViewMode;
        private bool _isSelected;
        /// <summary>
        /// Selected port IDs; a null or empty list is shown as all ports, for example "10/10".
        /// </summary>
        private List<string> _portList;
        private bool? _hasPortAlert;
        private RelayCommand _openSelectPortDialogCommand;
        #endregion

        #region Command

        public RelayCommand OpenSelectPortDialogCommand
        {
            get { return _openSelectPortDialogCommand ?? (_openSelectPortDialogCommand = new RelayCommand(OpenSelectPortDialog, CanOpenSelectPortDialog)); }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// True only for a partial selection: with 10 ports, 3 selected gives true, while 10
        /// selected or an empty list gives false.
        /// </summary>
        public bool HasPortIds()
        {
            if (_portList != null && _portList.Any())
            {
                return _portList.Count() < this.NumberOfPorts;
            }
            return false;
        }
        /// <summary>
        /// Sets the backing field directly and raises the notification by hand.
        /// </summary>
        public void SelectCountry()
        {
            this._isSelected = true;
            this.RaisePropertyChanged(() => this.IsSelected);
        }
        #endregion

        #region Private Methods

        private void RaiseSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }
        private void OpenSelectPortDialog()
        {
            // View mode opens the read-only port view and otherwise the selection dialog; both
            // receive the same parameters.
            if (this._isInViewMode)
            {
                base.VMService.ModuleNavigationService.PortPlanning.NavigateViewPortDialog(this.NavigationContext, this.GetSelectPortParameters());
            }
            else
            {
                base.VMService.ModuleNavigationService.PortPlanning.NavigateSelectPortDialog(this.NavigationContext, this.GetSelectPortParameters());
            }

            // Raised after the navigation call in both modes.
            RaiseOnSelectionPortOpen();
        }

        /// <summary>
        /// ParentId is this view model's ID, the same token that Cleanup uses to unregister the
        /// port-list message.
        /// </summary>
        private Dictionary<string, object> GetSelectPortParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", this.ID },
                { "CountryId", this.CountryId },
                { "CountryName", this.CountryName },
                { "SelectedPorts", this._portList }
            };
        }

        /// <summary>
        /// The text is "selected/total", for example "3/10"; with no selection it shows the total
        /// over itself, "10/10". It is written straight to the entity and then notified, and
        /// nothing happens without an entity.
        /// </summary>
        private void SetNoOfPorts()
        {
            if (base.Entity != null)
            {
                if (_portList != null && _portList.Any())
                {
                    base.Entity.NoOfPortText = _portList.Count().ToString() + "/" + this.NumberOfPorts.ToString();
                }
                else
                {
                    base.Entity.NoOfPortText = this.NumberOfPorts.ToString() + "/" + this.NumberOfPorts.ToString();
                }
                this.RaisePropertyChanged(() => this.NoOfPortText);
            }
        }

        private void RaiseOnSelectionPortOpen()
        {
            if (OnSelectionPortOpen != null)
            {
                OnSelectionPortOpen();
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Unregistering with the ID token removes only this instance's subscription for port
            // lists.
            Messenger.Default.Unregister<List<string>>(this, base.ID, OnPortsSelected);
            this.SelectionChanged = null;
            this._openSelectPortDialogCommand = null;
            this.OnSelectionPortOpen = null;
            if (_portList != null)
            {
                _portList.Clear();
                _portList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
