/*
 * A "DETAILS" tab that lists a vessel's landing basket items for one landing form type, with a
 * header note chosen by that form type. The main constructor stores two callbacks from the owner,
 * copies the navigation parameter and sets the note. Each time the tab is selected, it passes the
 * lists of items already added to a collection that is created once and reuses it, then refreshes
 * it. Changes in the collection are forwarded to the owner through the stored callback, so the
 * owner can re-check its commands.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public class LandingBasketDetailsTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the owner; RaiseCommandChanges invokes it whenever the collection reports an
        /// external change.
        /// </summary>
        private Action _raiseCommandChange;
        /// <summary>
        /// Invoked on both selection and unselection of the tab, before the base handling.
        /// </summary>
        private Action _onTabSelected;

        private string _vesselId;
        /// <summary>
        /// These lists of items already added come from the navigation parameter and are handed to
        /// the collection before every refresh.
        /// </summary>
        private List<string> _addedVivIds;
        private List<string> _addedSerialNumbers;
        private List<string> _addedDamagedGoodsOrderLines;
        private List<string> _addedIncorrectItemOrderLines;
        private List<string> _addedComponents;

        private LandingBasketItemEditableCollection _landingItems;

        private string _headerNote;
        private string _landingFormTypeId;

        #endregion

        #region Properties
        public LandingBasketItemEditableCollection LandingItems
        {
            get => _landingItems;
            set => Set(() => LandingItems, ref _landingItems, value);
        }

        public string HeaderNote
        {
            get => _headerNote;
            set => Set(() => HeaderNote, ref _headerNote, value);
        }

        public string LandingFormTypeId
        {
            get => _landingFormTypeId;
            set => Set(() => LandingFormTypeId, ref _landingFormTypeId, value);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and sets no callbacks or
        /// parameters.
        /// </summary>
        public LandingBasketDetailsTabViewModel()
            :base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS")
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// The parameters must be copied before SetHeaderNote, because the note depends on the
        /// landing form type.
        /// </summary>
        public LandingBasketDetailsTabViewModel(INavigationContext context, LandingBasketNavigationParameter navigationParameter, Action raiseChanges, Action onTabSelected)
            : base(context, "DETAILS")
        {
            _raiseCommandChange = raiseChanges;
            _onTabSelected = onTabSelected;

            ExtractNavigationParameters(navigationParameter);
            SetHeaderNote();
        }

        protected override void OnSelected()
        {
            _onTabSelected?.Invoke();
            // Each selection loads the vessel's basket items again.
            InitialiseLandingItems();
            base.OnSelected();
        }

        protected override void OnUnSelected()
        {
            // Uses the same callback as selection, so the owner is told about both changes of tab
            // state.
            _onTabSelected?.Invoke();
            base.OnUnSelected();
        }

        #endregion

        #region Private Methods

        private void ExtractNavigationParameters(LandingBasketNavigationParameter navigationParameter)
        {
            // A null parameter leaves every field null, and SetHeaderNote then picks the general
            // note.
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _addedVivIds = navigationParameter.AddedVivIds;
                _addedSerialNumbers = navigationParameter.AddedSerialNumbers;
                _addedDamagedGoodsOrderLines = navigationParameter.AddedDamagedGoodsOrderLines;
                _addedIncorrectItemOrderLines = navigationParameter.AddedIncorrectItemOrderLines;
                _addedComponents = navigationParameter.AddedComponents;
                _landingFormTypeId = navigationParameter.LandingFormTypeId;

                // The backing field is set directly, so the change is raised here by hand for
                // bindings.
                RaisePropertyChanged(() => LandingFormTypeId);
            }
        }

        private void InitialiseLandingItems()
        {
            LandingBasketRequest landingBasketRequest = new LandingBasketRequest();
            landingBasketRequest.VesselId = _vesselId;
            landingBasketRequest.LandingFormTypeId = _landingFormTypeId;

            // The collection is built only on the first selection; later selections reuse it with
            // the request and callback set at that time.
            if (LandingItems == null)
            {
                LandingItems = new LandingBasketItemEditableCollection(NavigationContext, landingBasketRequest);
                LandingItems.ExternalChange = RaiseCommandChanges;
            }

            // Must come before Refresh so that the reload uses the current lists of added items.
            LandingItems.SetAddedItems(_addedVivIds, _addedSerialNumbers, _addedDamagedGoodsOrderLines, _addedIncorrectItemOrderLines, _addedComponents);

            LandingItems.Refresh();
        }

        private void RaiseCommandChanges()
        {
            // Does nothing after Cleanup has cleared the callback.
            _raiseCommandChange?.Invoke();
        }

        private void SetHeaderNote()
        {
            // Example: a form type equal to the key of LandingToWarehouse picks the warehouse
            // note; a non-empty id that matches none of the three keys leaves the note unchanged
            // (null at first), though the change is still raised.
            if (!string.IsNullOrWhiteSpace(_landingFormTypeId))
            {
                if (_landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
                {
                    _headerNote = "Following are the list of Spares and Equipment planned to be landed for Calibration.";
                }
                else if (_landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingToWarehouse))
                {
                    _headerNote = "Following are the list of Spares and Equipment planned to be landed to Warehouse.";
                }
                else if (_landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForSamplesOrOthers))
                {
                    _headerNote = "Following are the list of Spares and Equipment planned to be landed for Samples/Other.";
                }
            }
            else
            {
                // A null, empty or whitespace form type gets the general note, which also mentions
                // damaged and incorrect items.
                _headerNote = "Following are the list of Spares and Equipment planned for landing and this will also include list of Damaged and Incorrect Item received on vessel.";
            }

            RaisePropertyChanged(() => HeaderNote);
        }

        public override void Cleanup()
        {
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            // The owner's callbacks are dropped, so this tab no longer keeps references to the
            // owner.
            _raiseCommandChange = null;
            _onTabSelected = null;

            base.Cleanup();
        }
        #endregion
    }
}
