using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public class LinkMaintainerEPermitsDialogViewModel : BaseNavigationViewModel
    {
        #region Declare members

        private Action<List<EPermitMaintainerResponse>> AddEPermitItemsAction;
        private List<string> _linkedEPermitIds;
        private SpecialisedObservableCollection<EPermitMaintainerResponseViewModel> _maintainerEPermits;
        private RelayCommand _addEPermitCommand;

        #endregion Declare members

        #region Properties

        public SpecialisedObservableCollection<EPermitMaintainerResponseViewModel> MaintainerEPermits
        {
            get => _maintainerEPermits;
            set => Set(() => MaintainerEPermits, ref _maintainerEPermits, value);
        }

        // Command //
        public RelayCommand AddEPermitCommand => _addEPermitCommand ?? (_addEPermitCommand = new RelayCommand(AddEPermit, CanAddEPermit));

        #endregion Properties


        public LinkMaintainerEPermitsDialogViewModel() : base("Add E-Permit", "Add E-Permit")
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetMaintainerEPermitListAsync();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field so the command is not created through the lazy getter just to raise
            // a change.
            if (_addEPermitCommand != null)
            {
                AddEPermitCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Methods

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the previous callback and linked ids in place.
            if (parameter is MarineMaintenanceParameter)
            {
                var inputParameter = parameter as MarineMaintenanceParameter;
                if (inputParameter != null)
                {
                    AddEPermitItemsAction = inputParameter.AddLinkedEPermitItemAction;
                    _linkedEPermitIds = inputParameter.ExistingIds;
                }
            }
            
        }

        /// <summary>
        /// E-Permit list
        /// </summary>
        /// <returns></returns>
        private async Task GetMaintainerEPermitListAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new EPermitMaintainerRequest()
            {
                StatusIds = new List<string>() { EnumsHelper.GetKeyValue(EPermitMaintainerStatus.Open) }
            };
            var response = new List<EPermitMaintainerResponse>();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetEPermitsMaintainerList(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty response still yields an empty collection rather than null.
            if (response != null && response.Any())
            {
                // Each selection toggle re-evaluates CanAddEPermit so the add button follows the
                // current choice.
                MaintainerEPermits = new SpecialisedObservableCollection<EPermitMaintainerResponseViewModel>(NavigationContext, response.Select(x => new EPermitMaintainerResponseViewModel(x, NavigationContext) { IsEnable = true, IsSelectedChanged = RaiseCommandChanges }));
            }
            else
                MaintainerEPermits = new SpecialisedObservableCollection<EPermitMaintainerResponseViewModel>(NavigationContext);

            // Runs after the collection is built, so linked permits override the IsEnable = true
            // set at creation: they show as selected but locked.
            SetPermitsEnability();
        }
        private void SetPermitsEnability()
        {
            if (MaintainerEPermits != null && MaintainerEPermits.Any() && _linkedEPermitIds != null && _linkedEPermitIds.Any())
            {
                MaintainerEPermits.ToList().ForEach(y =>
                {
                    // Permits with a blank EpmId are never matched, so they stay selectable.
                    if(!String.IsNullOrWhiteSpace(y.EpmId))
                    {
                        if (_linkedEPermitIds.Contains(y.EpmId))
                        {
                            y.IsEnable = false;
                            y.IsSelected = true;
                        }
                    }
                });
            }
        }

        private bool CanAddEPermit()
        {
            // Only selected and enabled permits count, so the locked, pre-selected linked permits
            // never enable the command on their own.
            return _maintainerEPermits != null && _maintainerEPermits.Any(type => type.IsSelected && type.IsEnable);
        }

        private void AddEPermit()
        {
            // Linked permits are selected but disabled, so they are filtered out and never passed
            // back to the caller a second time.
            var EPermitItems = _maintainerEPermits.Where(type => type.IsSelected && type.IsEnable).Select(y => y.Entity).ToList();
            if (EPermitItems != null && EPermitItems.Any())
            {
                if (AddEPermitItemsAction != null)
                    AddEPermitItemsAction(EPermitItems);

                // Closes even when no callback was supplied, but only if something was chosen.
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (_maintainerEPermits != null)
            {
                _maintainerEPermits.Cleanup();
                _maintainerEPermits = null;
            }
            _addEPermitCommand = null;
            AddEPermitItemsAction = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
