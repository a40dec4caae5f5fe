/*
 * Wraps a DrillAndCampaignToMap entity for binding. DcdId, VesId and DueDate read from and write
 * through to the entity, marking the wrapper dirty only when a value really changes. A validation
 * rule ties DueDate to IsSelected, and a lazily built command navigates to the drill maintainer
 * view for the current DcdId. Cleanup drops the command, the IsSelectedChanged subscribers and the
 * nested detail view model before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DrillCampaign;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillAndCampaignToMapViewModel : BaseEntityWrapper<DrillAndCampaignToMap>
    {
        public event EventHandler IsSelectedChanged;

        private bool _isSelected;
        private DrillCampaignMaintainerDetailViewModel _drillCampaignDetail;
        private RelayCommand _showDrillDetailsCommand;
        public RelayCommand ShowDrillDetailsCommand
        {
            // Built on first access and cached; Cleanup nulls the field, so a later read builds a
            // fresh command.
            get { return _showDrillDetailsCommand ?? (_showDrillDetailsCommand = new RelayCommand(ShowDrillDetails)); }
        }
        private void AddValidations()
        {
            // An unselected row with no due date passes, while a selected row with no due date
            // returns the error text.
            AddPropertyValidation(() => DueDate, () =>
            {
                if (IsSelected && DueDate == null)
                {
                    return "Due date cannot be blank";
                }

                return null;
            });
        }
        private void ShowDrillDetails()
        {
            // A null, empty or whitespace-only id skips navigation, so the command then does
            // nothing.
            if (!string.IsNullOrWhiteSpace(DcdId))
            {
                VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateDrillMaintainerView(NavigationContext, new MarineMaintenanceStartParameter() { DrillCampaignId = DcdId });
            }
        }
        public override void Cleanup()
        {
            _showDrillDetailsCommand = null;
            // Each subscriber is removed one by one before the field is nulled, so this instance
            // keeps no handler.
            if (IsSelectedChanged != null)
            {
                foreach (var d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)d;
                }
                IsSelectedChanged = null;
            }
            if (DrillCampaignDetail != null)
            {
                // The nested view model is cleaned up before the reference is dropped, so its own
                // cleanup still runs.
                DrillCampaignDetail.Cleanup();
                DrillCampaignDetail = null;
            }
            base.Cleanup();
        }

        public string  DcdId
        {
            // With no entity the getter returns null, and the setter ignores the value and raises
            // no notification.
            get { return (Entity != null) ? Entity.DcdId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles nulls, so setting null over null leaves the dirty
                    // state alone but still raises the notification.
                    if (!object.Equals(Entity.DcdId, value))
                    {
                        Entity.DcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DcdId);
                }
            }
        }
        
        public string  VesId
        {
            get { return (Entity != null) ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        
        public DateTime?  DueDate
        {
            get { return (Entity != null) ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DrillCampaignMaintainerDetailViewModel DrillCampaignDetail
        {
            get { return _drillCampaignDetail; }
            set
            {
                _drillCampaignDetail = value;
                RaisePropertyChanged(() => DrillCampaignDetail);
            }
        }
    }
}
