/*
 * Runs the ballast tank add/edit screen. Refresh reads the vessel and parent ids from a dictionary
 * parameter and builds the row collection. It hooks the collection's command-change callback, and
 * the navigation context's dirty event, so SaveCommand's enabled state is re-checked. On a
 * successful save, the screen sends the volume and weight totals to listeners keyed by the parent
 * id, then closes. Cleanup undoes both hooks.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BallastTank
{
    public class VesselBallastAddEditViewModel : BaseNavigationViewModel
    {
        private VesselBallastCollectionViewModel _items;
        public VesselBallastCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }
        private string _parentId;
        private bool _hasRights;
        public bool HasRights
        {
            get
            {
                return _hasRights;
            }
            set
            {
                Set(() => HasRights, ref _hasRights, value);
            }
        }
        public VesselBallastAddEditViewModel() : base("Ballast Tanks", "Ballast Tanks")
        {
            // The permission is read once, at construction, and written to the field, so no
            // property-change notification is raised for it.
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
            // Outside design mode Items stays null until Refresh supplies a dictionary parameter.
            if (IsInDesignMode)
            {
                Items = new VesselBallastCollectionViewModel();
            }
        }
        protected override void Initialise()
        {
            base.Initialise();
            if (NavigationContext != null)
            {
                // Subscribed only if a context exists when Initialise runs; Cleanup removes the
                // same handler.
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }

        protected override void Refresh(object parameter)
        {
            // Other parameter types leave Items as it was. A dictionary missing either key throws
            // from the indexer, and a non-string value fails the cast.
            if (parameter is Dictionary<string, object> param)
            {
                string vesselId = (string)param["VesselId"];
                _parentId = (string)param["ParentId"];
                Items = new VesselBallastCollectionViewModel(this.NavigationContext, vesselId);
                // Lets row edits in the collection re-evaluate SaveCommand here.
                Items.RaiseExternalCommandChanges += this.RaiseCommandChanges;
            }

            base.Refresh(parameter);
        }

        public override bool CanClose()
        {
            // Blocks closing while the collection is loading or saving, and also before Refresh
            // has created it.
            return Items != null && !Items.IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field so that raising change notifications never creates the command.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #region Save

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private bool CanSave()
        {
            // Enabled once at least one row is new or dirty; with no rows or Items null it stays
            // disabled.
            return Items != null && Items.Any(x=> x.IsNew || x.IsDirty);
        }

        private void Save()
        {
            var result = SaveBallastTanks();
        }

        private async Task SaveBallastTanks()
        {
            // True only when the service returned a response; cancellation yields false.
            bool result = await this.Items.Save();
            if (result)
            {
                Dictionary<string,object> total = new Dictionary<string,object>(){
                    { "OliType", EnumsHelper.GetDescription(VesselBunkerOilType.BallastTank)},
                    {"TotalVolume",Items.TotalVolume},
                    {"TotalWeight",Items.TotalWeight}
                };
                // The parent id is the message token, so only recipients registered with that
                // token get the totals.
                Messenger.Default.Send<Dictionary<string,object>>(total, _parentId);
                // Reached only on success; a failed or cancelled save leaves the screen open with
                // its edits.
                CloseAfterSave();
            }
        }

        #endregion


        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (Items != null)
            {
                // Unhooked before Items.Cleanup so the collection no longer calls back into this
                // screen.
                Items.RaiseExternalCommandChanges -= this.RaiseCommandChanges;
                Items.Cleanup();
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
    }
}
