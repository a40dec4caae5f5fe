using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System.Linq;

    /// <summary>
    /// View model for  - <see cref="BerthWiseSlotDetailReponse"/>.
    /// </summary>
    public partial class BerthWiseSlotDetailReponseViewModel : BaseEntityWrapper<BerthWiseSlotDetailReponse>
    {
        /// <summary>
        /// Gets or sets the value of BerthId which is mapped to <see name= "BerthWiseSlotDetailReponse.BerthId"/>.
        /// </summary>
        public string BerthId
        {
            get => Entity?.BerthId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankId which is mapped to <see name= "BerthWiseSlotDetailReponse.RankId"/>.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankDescription which is mapped to <see name= "BerthWiseSlotDetailReponse.RankDescription"/>.
        /// </summary>
        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SlotCount which is mapped to <see name= "BerthWiseSlotDetailReponse.SlotCount"/>.
        /// </summary>
        public int SlotCount
        {
            // Without an entity this reads as zero slots.
            get => Entity?.SlotCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlotCount, value))
                    {
                        Entity.SlotCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotCount);
                }
            }
        }

        /// <summary>
        /// Slotlist
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _slotList;

        /// <summary>
        /// selected Items Count
        /// </summary>
        private int _selectedItemsCount;

        /// <summary>
        /// Whether all slots selected
        /// </summary>
        private bool _isAllSlotsSelected;

        /// <summary>
        /// Event arises when <see cref="IsAllSlotsSelected"/> changes
        /// </summary>
        public event Action OnIsAllSlotsSelectedChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="BerthWiseSlotDetailReponseViewModel"/> class.
        /// </summary>
        /// <param name="context">Context containing view and module related data/services.</param>
        /// <param name="isStartMarkingDirty">Flag indicating whether to consider the instance to be dirty on property changed.</param>
        public BerthWiseSlotDetailReponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BerthWiseSlotDetailReponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // This runs after the base constructor has attached a new entity; that entity's slot
            // list is whatever the new response object starts with.
            this.OnInitialised();
        }

        /// <summary>
        /// Method to set Slot list
        /// </summary>
        private void SetSlotList()
        {
            // With no slot details the existing SlotList is left as it is rather than cleared.
            if (Entity != null && Entity.SlotDetailList != null)
            {
                SlotList = new SpecialisedObservableCollection<LookupViewModel>();
                // Each slot wrapper gets OnSelectionChanged as a callback, so a selection change
                // in any slot reaches the parent.
                SlotList.AddRange(Entity.SlotDetailList.Select(x => new LookupViewModel(x, NavigationContext, OnSelectionChanged)));
            }
        }

        /// <summary>
        /// Method called when the individual Slot selection has been changed
        /// </summary>
        /// <param name="slot">Individual Slot</param>
        private void OnSelectionChanged(LookupViewModel slot)
        {
            // Only slots that are not already dirty trigger recounting, so a repeat change on the
            // same slot does nothing further here.
            if (!slot.IsDirty)
            {
                AddIsDirty();
                // The selected count is recalculated over the whole list; for example, 2 of 5
                // slots selected gives 2.
                SelectedItemsCount = SlotList.Where(x => x.IsSelected).Count();
                // The backing field is written directly so its setter, and with it the select-all
                // cascade, is not run; here the flag means any slot is selected, not that every
                // slot is.
                _isAllSlotsSelected = SelectedItemsCount > 0;
                this.RaisePropertyChanged(() => IsAllSlotsSelected);
                if (OnIsAllSlotsSelectedChanged != null)
                {
                    OnIsAllSlotsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// check or unchecked all Slots 
        /// </summary>
        private void OnIsAllSlotSelectedChanged()
        {
            // Iterating over a copy made by ToList lets the slot callbacks run while the loop is
            // going without changing the collection being looped over.
            if (IsAllSlotsSelected)
            {
                SlotList.ToList().ForEach(x => x.IsSelected = true);
            }
            else
            {
                SlotList.ToList().ForEach(x => x.IsSelected = false);
            }
        }

        /// <summary>
        /// Method called when the view model is unloaded to clear the event subscriptions
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleaned and then released before base cleanup; because of the null
            // check, a second call does nothing here.
            if (_slotList != null)
            {
                _slotList.Cleanup();
                _slotList = null;
            }

            base.Cleanup();
        }

        public SpecialisedObservableCollection<LookupViewModel> SlotList
        {
            get { return _slotList; }
            set
            {
                _slotList = value;
                RaisePropertyChanged(() => SlotList);
            }
        }

        public int SelectedItemsCount
        {
            get { return _selectedItemsCount; }
            set
            {
                _selectedItemsCount = value;
                RaisePropertyChanged(() => SelectedItemsCount);
            }
        }

        public bool IsAllSlotsSelected
        {
            get { return _isAllSlotsSelected; }
            set
            {
                _isAllSlotsSelected = value;
                RaisePropertyChanged(() => IsAllSlotsSelected);
            }
        }
    }
}
