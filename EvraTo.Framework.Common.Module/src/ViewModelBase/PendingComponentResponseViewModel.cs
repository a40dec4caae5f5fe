/*
 * Wraps a pending component response, exposing its request date, closing date and sort index as
 * bindable properties and offering a view command. The command opens the component through the
 * planned maintenance navigation service. It passes the response ID and the component ID, plus a
 * vessel menu item built from the response's vessel fields when a vessel ID is present.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingComponentResponseViewModel : BaseEntityWrapper<PendingComponentResponse>
    {
        #region Variables

        private String _actionName;
        private RelayCommand _viewCommand;

        #endregion

        #region Properties

        public DateTime? RequestedOn
        {
            get => Entity?.RequestedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        public DateTime? ClosedOn
        {
            get => Entity?.ClosedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClosedOn, value))
                    {
                        Entity.ClosedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedOn);
                }
            }
        }

        /// <summary>
        /// SortIndex goes through the same equality check as the dates, so reassigning an equal
        /// decimal does not mark the response dirty.
        /// </summary>
        public decimal? SortIndex
        {
            get => Entity?.SortIndex;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }
        
        public RelayCommand ViewCommand
        {
            get
            {
                // The command is created on first access and cached, so bindings always receive
                // the same instance; CanView decides whether it is enabled.
                return _viewCommand = _viewCommand ?? new RelayCommand(View, CanView);
            }
        }

        #endregion

        #region Command events

        private void View()
        {
            // With no component ID the command does nothing.
            if (!string.IsNullOrEmpty(ComponentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateAddOrEditComponent(ID, null, ComponentId, null, GetSelectedVessel(), null, true, false, true, null, false);
            }
        }

        #endregion

        #region Helpers

        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem GetSelectedVessel()
        {
            // A blank vessel ID yields null, so navigation receives no vessel; otherwise a new
            // item is built on each call with VesselId as the identifier and VesselName as the
            // display text.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                return new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = VesselId,
                    DisplayText = VesselName,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
            }

            return null;
        }

        #endregion
    }
}
