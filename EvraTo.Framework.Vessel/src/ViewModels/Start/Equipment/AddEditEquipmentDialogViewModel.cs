/*
 * Backs the dialog for adding or editing one piece of vessel machinery. Refresh rebuilds the
 * system-area list from an enum. When the parameters carry an entity under "EquipmentDetails",
 * Refresh wraps it as SelectedMachinery and titles the dialog for editing; otherwise it titles it
 * for adding. BindLookups then creates the maker, designer and model lookups, seeds each from the
 * machinery's current text and identifier, and gives each a callback that writes the user's choice
 * back onto SelectedMachinery. Cleanup tears down the lookups, the list and the machinery, writing
 * fields directly so no setter side effects run.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;
using System.ComponentModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Equipment
{
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditEquipmentDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        private BaseScrollItem<Lookup> _selectedMaker;

        private VesselMachineryViewModel _selectedMachinery;

        private List<Lookup> _allSystemAreaList;

        private DesignerLookupControlViewModel _designerLookup;

        private ModelLookupControlViewModel _modelLookup;

        private MakerLookupControlViewModel _makerLookup;

        #endregion Variables

        #region  Public Properties

        /// <summary>
        /// The setter forwards to MakerLookup only when Set reports a real change and MakerLookup
        /// already exists, so a value written before BindLookups is stored but never reaches a
        /// lookup.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedMaker
        {
            get
            {
                return _selectedMaker;
            }
            set
            {
                if (Set(() => SelectedMaker, ref _selectedMaker, value))
                {
                    if (MakerLookup != null)
                    {
                        MakerLookup.SelectedItem = SelectedMaker;
                    }
                }
            }
        }

        /// <summary>
        /// Each new machinery is broadcast on the default Messenger as a SelectionMessage carrying
        /// NavigationContext.ID; assigning the same instance again sends nothing because Set
        /// returns false.
        /// </summary>
        public VesselMachineryViewModel SelectedMachinery
        {
            get
            {
                return _selectedMachinery;
            }
            set
            {
                if (Set(() => SelectedMachinery, ref _selectedMachinery, value))
                {
                    Messenger.Default.Send(new SelectionMessage<VesselMachineryViewModel>(SelectedMachinery, NavigationContext.ID, null));
                }
            }
        }

        /// <summary>
        /// Rebuilt on every Refresh by FillAllSystemAreaList and released in Cleanup.
        /// </summary>
        public List<Lookup> AllSystemAreaList
        {
            get
            {
                return _allSystemAreaList;
            }
            set
            {
                Set(() => AllSystemAreaList, ref _allSystemAreaList, value);
            }
        }

        public DesignerLookupControlViewModel DesignerLookup
        {
            get
            {
                return _designerLookup;
            }
            set
            {
                Set(() => DesignerLookup, ref _designerLookup, value);
            }
        }

        public ModelLookupControlViewModel ModelLookup
        {
            get
            {
                return _modelLookup;
            }
            set
            {
                Set(() => ModelLookup, ref _modelLookup, value);
            }
        }

        public MakerLookupControlViewModel MakerLookup
        {
            get
            {
                return _makerLookup;
            }
            set
            {
                Set(() => MakerLookup, ref _makerLookup, value);
            }
        }

        #endregion  Public Properties

        #region Constructors

        /// <summary>
        /// Title and description start empty and the icon null; Refresh sets Title later. In design
        /// mode a sample machinery is assigned so the bound fields show data.
        /// </summary>
        public AddEditEquipmentDialogViewModel() : base(string.Empty, string.Empty, (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                SelectedMachinery = new VesselMachineryViewModel()
                {
                    VesselId = "LIMA00000479",
                    PtrId = "ALEG00001009",
                    PtrName = "Auxiliary Boiler No.1",
                    Type = "Mission OL 25000",
                    Maker = "Aalborg Industries Ltd.",
                    ComponentName = "Oil Fired Boilers",
                    Position = "SB",
                    PgrId = "GLAS00000087",
                    Critical = true,
                    Details = "Ship",
                    Area = "",
                    Designer = "Aalborg Industries"
                };
            }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and cached; RaiseCommandChanges only touches commands
                // that already exist, and Cleanup nulls them so the next access builds new ones.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Produces one Lookup per SystemAreasEnum value, taking the identifier from the enum's key
        /// value and the text from its description, then assigns a new list so bindings are
        /// notified.
        /// </summary>
        private void FillAllSystemAreaList()
        {
            List<Lookup> systemAreaList = new List<Lookup>();
            foreach (SystemAreasEnum value in EnumsHelper.GetValues<SystemAreasEnum>())
            {
                systemAreaList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue<SystemAreasEnum>(value), Description = EnumsHelper.GetDescription<SystemAreasEnum>(value) });
            }
            AllSystemAreaList = systemAreaList;
        }

        /// <summary>
        /// Builds fresh lookup controls on each call, so it must follow the assignment of
        /// SelectedMachinery in Refresh. Each lookup is seeded only when the matching text field is
        /// non-blank, pairing Maker with PtrManufacturerId, Designer with EdtId and Type with
        /// PptId.
        /// </summary>
        private void BindLookups()
        {
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, OnSelectedMakerChange);
            if (this.SelectedMachinery != null && !string.IsNullOrWhiteSpace(SelectedMachinery.Maker))
            {
                // Writes the property, so MakerLookup.SelectedItem is updated and a SelectedMaker
                // change is raised; the notice raised below is for SelectedMachinery.
                this.SelectedMaker = new BaseScrollItem<Lookup>(new Lookup() { Description = SelectedMachinery.Maker, Identifier = SelectedMachinery.PtrManufacturerId });
                RaisePropertyChanged(() => SelectedMachinery);
            }

            // Unlike the maker, the designer and model are seeded by writing SelectedItem on the
            // lookup itself, because there is no mirror property on this class.
            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, "127", OnSelectedDesignerChange);
            if (this.SelectedMachinery != null && !string.IsNullOrWhiteSpace(SelectedMachinery.Designer))
            {
                this.DesignerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup() { Description = SelectedMachinery.Designer, Identifier = SelectedMachinery.EdtId });
            }

            ModelLookup = new ModelLookupControlViewModel(NavigationContext, "127", OnSelectedModelChange);
            if (this.SelectedMachinery != null && !string.IsNullOrWhiteSpace(SelectedMachinery.Type))
            {
                this.ModelLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup() { Description = SelectedMachinery.Type, Identifier = SelectedMachinery.PptId });
            }
        }

        /// <summary>
        /// Writes the chosen model's description into Type and its identifier into PptId. A null
        /// item, or an item with a null Entity, sets both to an empty string. Nothing is recorded
        /// while SelectedMachinery is null.
        /// </summary>
        private void OnSelectedModelChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (this.SelectedMachinery != null)
            {
                this.SelectedMachinery.Type = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                this.SelectedMachinery.PptId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
            }
        }

        /// <summary>
        /// Same pattern as the model callback, but for Designer and EdtId. For example, choosing an
        /// entity with description "D" and identifier "7" gives Designer "D" and EdtId "7".
        /// </summary>
        private void OnSelectedDesignerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (this.SelectedMachinery != null)
            {
                this.SelectedMachinery.Designer = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                this.SelectedMachinery.EdtId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
            }
        }

        /// <summary>
        /// Same pattern for Maker and PtrManufacturerId. It does not update SelectedMaker, so that
        /// property keeps the value it was seeded with in BindLookups.
        /// </summary>
        private void OnSelectedMakerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (this.SelectedMachinery != null)
            {
                this.SelectedMachinery.Maker = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                this.SelectedMachinery.PtrManufacturerId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
            }
        }

        #endregion Function

        #region Function

        private void Save()
        {
        }

        private void Cancel()
        {
            Close();
        }

        private bool CanSave()
        {
            return true;
        }

        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Closing is refused when there is no navigation context or while that context reports it
        /// is busy.
        /// </summary>
        public override bool CanClose()
        {
            return NavigationContext != null && !NavigationContext.IsBusy;
        }
        #endregion Function

        #region Overrides

        protected override void Initialise()
        {


        }

        /// <summary>
        /// Refreshes CanExecute on the commands created so far before the base class raises its
        /// own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Expects the parameter to be a dictionary that contains the "EquipmentDetails" key. The
        /// value under that key may be null, or something other than a VesselMachineryViewModel, to
        /// request add mode.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            FillAllSystemAreaList();

            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            VesselMachineryViewModel entity = parameters["EquipmentDetails"] as VesselMachineryViewModel;

            if (entity != null)
            {
                // The dialog edits a new VesselMachineryViewModel built from entity.Entity rather
                // than the instance passed in, and the assignment sends the selection message.
                SelectedMachinery = new VesselMachineryViewModel(entity.Entity, NavigationContext);
                Title = "Edit Equipment";

            }
            else
            {
                Title = "Add Equipment";
            }

            // Runs after SelectedMachinery is set, so the lookups are seeded from the entity in the
            // parameters.
            BindLookups();
        }

        /// <summary>
        /// Each lookup is emptied and cleaned up before its property is nulled. The machinery and
        /// maker are cleared through their fields, which skips both the selection broadcast and the
        /// push into MakerLookup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;

            if (DesignerLookup != null)
            {
                DesignerLookup.CleanupItems();
                DesignerLookup.Clear();
                DesignerLookup.Cleanup();
                DesignerLookup = null;
            }

            if (ModelLookup != null)
            {
                ModelLookup.CleanupItems();
                ModelLookup.Clear();
                ModelLookup.Cleanup();
                ModelLookup = null;
            }

            if (MakerLookup != null)
            {
                MakerLookup.CleanupItems();
                MakerLookup.Clear();
                MakerLookup.Cleanup();
                MakerLookup = null;
            }

            if (AllSystemAreaList != null)
            {
                AllSystemAreaList.Clear();
                AllSystemAreaList = null;
            }

            if(_selectedMachinery != null)
            {
                _selectedMachinery.Cleanup();
                _selectedMachinery = null;
            }

            _selectedMaker = null;
            base.Cleanup();
        }
        #endregion Overrides
    }
}
