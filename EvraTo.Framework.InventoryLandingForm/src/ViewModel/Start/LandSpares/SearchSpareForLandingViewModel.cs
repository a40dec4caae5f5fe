/*
 * Lets the user pick spares from a searchable list and hands the picks back to the landing form
 * that opened this screen. RefreshAsync reads the vessel, parent id and already-added items from
 * the navigation parameter, then builds the SearchSpareEntityCollection once. The collection calls
 * back into RaiseCommandChanges when its items change, so the Select command's enabled state
 * follows what is selected. Select turns every selected or dirty entry into a
 * LandingFormItemDetail, sends the list through the default messenger under a token tied to the
 * parent id, then closes the screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares
{
    /// <summary>
    /// Search of spares to be landed.
    /// </summary>
    public class SearchSpareForLandingViewModel : BaseNavigationViewModel
    {
        #region "Navigation Parameter"
        /// <summary>
        /// Filled from the navigation parameter; they stay null if RefreshAsync receives any other
        /// kind of parameter.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Items the parent form already holds; they are passed into the collection constructor.
        /// </summary>
        private List<LandingFormItemDetail> _addedSparesOrSerialNumber;
        #endregion


        #region "Properties"
        private SearchSpareEntityCollection _spares;
        /// <summary>
        /// Searched spares
        /// </summary>
        public SearchSpareEntityCollection Spares
        {
            get
            {
                return this._spares;
            }
            set
            {
                this.Set(() => this.Spares, ref this._spares, value);
            }
        }

        private RelayCommand _selectCommand;

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access; CanSelectSpares decides whether it is enabled.
                return this._selectCommand ??
                       (this._selectCommand = new RelayCommand(this.SelectSpares, this.CanSelectSpares));
            }
        }
        #endregion

        #region "Constructors"

        public SearchSpareForLandingViewModel()
            : base("Find Parts", "Find Parts", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Prepare the model
        /// </summary>
        public override Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because InitialseSparesList passes _vesselId and the
            // added items into the collection it builds.
            ExtractNavigationParameters(parameter);
            this.InitialseSparesList();

            return base.RefreshAsync(parameter);
        }
        #endregion

        #region Methods

        public override void RaiseCommandChanges()
        {
            // Makes the command ask CanSelectSpares again. The collection calls this through
            // ExternalChanges whenever an item changes.
            if (this.SelectCommand != null)
                this.SelectCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }



        private void ExtractNavigationParameters(object parameter)
        {
            var spareNavigationParameter = parameter as LandingFormNavigationParameter;
            // A parameter of another type is ignored, so the fields keep whatever values they
            // already had.
            if (spareNavigationParameter != null)
            {
                this._vesselId = spareNavigationParameter.VesselId;
                this._parentId = spareNavigationParameter.ParentId;
                this._addedSparesOrSerialNumber = spareNavigationParameter.AddedSpares;
            }
        }
        private void InitialseSparesList()
        {
            // The collection is built only once. Later refreshes keep the existing collection and
            // the vessel id it was built with, even if new parameters arrive.
            if (this.Spares == null)
            {
                // ExternalChanges keeps the Select button in step with the items' selection.
                // OnRefreshComplete sends the load-finished notice back into the collection.
                this.Spares = new SearchSpareEntityCollection(this.NavigationContext, this._vesselId, _addedSparesOrSerialNumber)
                {
                    ExternalChanges = this.RaiseCommandChanges,
                    OnRefreshComplete = this.OnAllDataLoaded
                };
            }
        }
        private void OnAllDataLoaded()
        {
            if (this.Spares != null)
                this.Spares.OnAllDataLoaded();
        }

        #endregion


        #region Select

        /// <summary>
        /// Whether any spare is selected or changed
        /// </summary>
        private bool CanSelectSpares()
        {
            // A changed but unticked item also counts, so editing one row is enough to enable
            // Select.
            return this.Spares != null &&
                   this.Spares.Any(x => x.IsSelected || x.IsDirty);
        }
        /// <summary>
        /// Send the selected spares to the parent form
        /// </summary>
        private void SelectSpares()
        {
            var selectedItems = TransformSelectedItems();
            // The token is the parent id followed by "SearchedSpares", so only a receiver
            // registered with that same token gets the list. For example, parent "P7" gives the
            // token "P7SearchedSpares". If nothing is selected, the list sent is null.
            Messenger.Default.Send(selectedItems, (_parentId + "SearchedSpares"));

            // Runs after the send, so the parent already holds the items when this screen closes.
            this.CloseAfterSave();
        }

        private List<LandingFormItemDetail> TransformSelectedItems()
        {
            var selectedSpares =
                this.Spares.Where(x => x.IsSelected || x.IsDirty);

            // Stays null when no item is selected or dirty, so callers get null rather than an
            // empty list.
            List<LandingFormItemDetail> spares = null;

            if (selectedSpares != null && selectedSpares.Any())
            {
                spares = new List<LandingFormItemDetail>();
                foreach (var spare in selectedSpares)
                {
                    var sp = new LandingFormItemDetail
                    {
                        VesId = spare.VesselId,
                        VivId = spare.VivId,
                        ItemName = spare.InventoryName,
                        MakerReferenceNumber = spare.MakerReferenceNumber,
                        DrawingPosition = spare.DrawingPosition,
                        MeasurementUnit = spare.MeasurementUnit,
                        IsDangerousGoods = spare.IsDangerousGood,
                        ComponentName = spare.ComponentName,
                        PtrId = spare.PtrId,
                        PilId = spare.PilId,
                        Location = spare.Location,
                        LocationId = spare.LocationId,
                        Condition=spare.Condition,
                        ConditionId=spare.ConditionId,
                        AvailableStock=spare.AvailableStock,
                        SsnId=spare.SsnId,
                        SerialNumber=spare.SerialNumber
                    };
                    // A serial number id takes priority over the inventory id. A spare with SsnId
                    // "S1" and VivId "V1" gets SourceId "S1" and the Serial source. If both ids
                    // are blank, SourceId, MlaIdSource and SourceDescription are left unset.
                    if (!string.IsNullOrWhiteSpace(spare.SsnId))
                    {
                        sp.SourceId = spare.SsnId;
                        sp.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.Serial);
                        sp.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Serial);
                    }
                    else if (!string.IsNullOrWhiteSpace(spare.VivId))
                    {
                        sp.SourceId = spare.VivId;
                        sp.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.Vessel);
                        sp.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Vessel);
                    }
                    spares.Add(sp);
                }
            }
            return spares;
        }
        public override void Cleanup()
        {
            // Clearing the field means the next read of SelectCommand builds a fresh command.
            this._selectCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
