/*
 * Wraps a dry-dock response and exposes four nullable dates that write through to Entity, mark it
 * dirty on a real change and always raise notification. StartDate and EndDate also call a changing
 * hook that receives the incoming value by ref and may change it. They call a changed hook only
 * when the stored value actually differs. A lazily built command opens the yard details dialog for
 * the current yard and vessel.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDrydockIwsResponseViewModel : BaseEntityWrapper<VesselDrydockIwsResponse>
    {
        /// <summary>
        /// Sent as VesselId in the navigation parameter when the yard details dialog opens.
        /// </summary>
        private string _vesselId;
        public DateTime? NextEventDate
        {
            get { return Entity?.NextEventDate; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.NextEventDate, value))
                    {
                        Entity.NextEventDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NextEventDate);
                }
            }
        }

        public DateTime? PreviousEventDate
        {
            get { return Entity?.PreviousEventDate; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.PreviousEventDate, value))
                    {
                        Entity.PreviousEventDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PreviousEventDate);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (null != Entity)
                {
                    // The hook runs before the comparison, so the dirty decision, the stored value
                    // and the notification all use the value as the hook left it.
                    this.OnStartDateChanging(ref value);
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        // This hook runs only after a real change and after the dirty mark has
                        // been added.
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (null != Entity)
                {
                    this.OnEndDateChanging(ref value);
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        private RelayCommand _viewYardDetailsCommand;
        public RelayCommand ViewYardDetailsCommand
        {
            // The command is created on first access and cached; CanViewYardDetails decides
            // whether it can run.
            get { return _viewYardDetailsCommand ?? (_viewYardDetailsCommand = new RelayCommand(ViewYardDetails, CanViewYardDetails)); }
        }


        private void ViewYardDetails()
        {
            // With a blank YrdId, running the command does nothing.
            if (!string.IsNullOrWhiteSpace(YrdId))
            {
                VMService.ModuleNavigationService.Common.NavigateToYardDetailsDialog(NavigationContext, new MarineMaintenanceParameter { YardId = YrdId, VesselId = _vesselId });
            }
        }
    }
}
