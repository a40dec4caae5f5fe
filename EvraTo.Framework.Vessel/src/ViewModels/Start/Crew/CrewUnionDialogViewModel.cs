/*
 * Backs a dialog that adds or edits one union agreement for a vessel. The constructor starts
 * loading the agreement types without waiting for them. Refresh takes a dictionary with
 * "CrewDetails", "ParentId" and "VesselId", wraps a copy of the given model (or a blank one) and
 * subscribes to its change and save events. The save command is enabled only while the entity is
 * dirty. A successful save sends a Messenger message keyed by the parent id, clears the busy state
 * and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewUnionDialogViewModel : BaseNavigationViewModel
    {
        #region [Fields]

        /// <summary>
        /// Messenger token used to announce a finished save, read from the "ParentId" entry in
        /// Refresh.
        /// </summary>
        private string _parentId;
        private string _vesselId;

        private VesselAgreementUnionAndSubscriptionViewModel _entity;
        private List<Lookup> _types;
        private Lookup _selectedType;

        private RelayCommand _saveCommand;

        #endregion

        #region [Properties]

        public VesselAgreementUnionAndSubscriptionViewModel Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                Set(() => Entity, ref _entity, value);
            }
        }

        public List<Lookup> Types
        {
            get
            {
                return _types;
            }
            set
            {
                Set(() => Types, ref _types, value);
            }
        }

        public Lookup SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                Set(() => SelectedType, ref _selectedType, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; CanSave is re-queried whenever Entity_PropertyChanged
                // raises RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region [CTR]

        public CrewUnionDialogViewModel()
            : base("New Union Agreement", "New Union Agreement", null)
        {
           // The task is discarded, so the constructor returns before Types is filled; the Types
           // setter raises change notification when the result arrives.
           _ = FillTypesList();

            if (IsInDesignMode)
            {
                Entity = new VesselAgreementUnionAndSubscriptionViewModel
                    (new EvraTo.Contracts.Custom.Vessel.VesselAgreementUnionAndSubscription
                    {
                        AgreementTypeDescription = "Hoko",
                        AgreementNumber = "101",
                        AgreementStartDate = DateTime.Now.AddDays(-10),
                        AgreementEndDate = DateTime.Now.AddDays(10)
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        #endregion

        #region [Methods]

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> keyValuePairs)
            {
                // The dictionary indexer throws if any of the three keys is absent, and the casts
                // throw on a wrong value type. A null "CrewDetails" means a new agreement.
                var model = (EvraTo.Contracts.Custom.Vessel.VesselAgreementUnionAndSubscription)keyValuePairs["CrewDetails"];
                _parentId = (string)keyValuePairs["ParentId"];
                _vesselId = (string)keyValuePairs["VesselId"];

                if (model != null)
                {
                    // Copying field by field into a new contract means dialog edits land on a
                    // separate instance, not on the object the caller passed in.
                    var clonedModel = new EvraTo.Contracts.Custom.Vessel.VesselAgreementUnionAndSubscription();

                    clonedModel.AgreementEndDate = model.AgreementEndDate;
                    clonedModel.AgreementNumber = model.AgreementNumber;
                    clonedModel.AgreementStartDate = model.AgreementStartDate;
                    clonedModel.AgreementTypeDescription = model.AgreementTypeDescription;
                    clonedModel.IsDeleted = model.IsDeleted;
                    clonedModel.VesselId = model.VesselId;
                    clonedModel.VitId = model.VitId;
                    clonedModel.WatId = model.WatId;

                    Entity = new VesselAgreementUnionAndSubscriptionViewModel(clonedModel, NavigationContext);
                }
            }

            // Reached with no entity when the parameter is not a dictionary or "CrewDetails" was
            // null; an Entity already set is kept.
            if(Entity == null)
            {
                Entity = new VesselAgreementUnionAndSubscriptionViewModel(NavigationContext);
            }

            Entity.SetStartMarkDirty();
            // Handlers are attached after Entity is settled, so they listen to the instance the
            // dialog actually shows.
            Entity.PropertyChanged += Entity_PropertyChanged;
            Entity.SaveExecuted += Entity_SaveExecuted;

            base.Refresh(parameter);
        }

        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change re-checks CanSave, so the save button turns on as soon as
            // IsDirty becomes true.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task FillTypesList()
        {
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                Types = await VMService.DataService.VesselServiceCoreAPI.GetVesselAgreementType
                    (GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSave()
        {
            return Entity != null && Entity.IsDirty;
        }

        private void Save()
        {
            _ = SaveDetails();
        }

        private async Task SaveDetails()
        {
            if (Entity != null && Entity.Validate())
            {
                // Keeps an existing vessel id. A new agreement has a null VesselId, so it takes
                // the dialog's _vesselId.
                Entity.VesselId = Entity.VesselId == null ? _vesselId : Entity.VesselId;

                // WatId is replaced only when a type was picked; otherwise the value copied in
                // Refresh stays.
                if (SelectedType != null)
                {
                    Entity.WatId = SelectedType.Identifier;
                }

                // This busy mark is cleared in Entity_SaveExecuted, not here. A failed Validate
                // adds no busy mark at all.
                AddIsBusy();
                await Entity.Save();
            }
        }

        /// <summary>
        /// The bool payload is not inspected, so these steps run whatever it carries. The empty
        /// string goes out on the _parentId token; a receiver registered for string messages on
        /// that token reloads, as CrewUnionListViewModel does with its ID.
        /// </summary>
        private void Entity_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            Messenger.Default.Send(string.Empty, _parentId);
            ClearIsDirty();
            RemoveIsBusy();
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (Entity != null)
            {
                Entity.Cleanup();
                Entity = null;
            }

            if(Types != null)
            {
                // The list is emptied before the reference is dropped, so any holder of the same
                // list also sees it empty.
                Types.Clear();
                Types = null;
            }

            if(SelectedType != null)
            {
                SelectedType = null;
            }

            _saveCommand = null;
        }
        #endregion
    }
}
