/*
 * Wraps an EPermitPreviewHTMLResponse and splits its mapped sections into two selectable lists:
 * sections whose SsmId differs from the WorkSafe key, and sections whose SsmId matches it. Both
 * lists send selection changes to one handler. The handler forwards the selected EspId to
 * OnSelectedSectionChanged and clears the selection in the other list, so only one list shows a
 * selected item. Cleanup tears down both lists and drops the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class EPermitPreviewHTMLResponseViewModel : BaseEntityWrapper<EPermitPreviewHTMLResponse>
    {
        /// <summary>
        /// The wrapper always starts from a new, empty EPermitPreviewHTMLResponse, and
        /// isStartMarkingDirty is passed straight to the base wrapper.
        /// </summary>
        public EPermitPreviewHTMLResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EPermitPreviewHTMLResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised.
            OnCreated();
            OnInitialised();
        }

        #region Binding Properties

        /// <summary>
        /// Receives the EspId of the newly selected section, and only when that id is not blank.
        /// </summary>
        public Action<string> OnSelectedSectionChanged;

        private SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> _sectionList;
        private SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> _cowSectionList;
        private bool _isCOWSectionExpanded;
        /// <summary>
        /// The main section list starts expanded and the COW list starts collapsed.
        /// </summary>
        private bool _isSectionExpanded = true;
        /// <summary>
        /// Stays true unless FillSectionList finds a section list that has no WorkSafe entries; a
        /// missing entity or a missing section list leaves it true.
        /// </summary>
        private bool _isCowSectionsAvailable = true;

        #endregion

        #region Methods

        /// <summary>
        /// The lists are created only if their fields are null, and each gets the shared selection
        /// handler; later calls reuse them, and AddRange appends without clearing existing items.
        /// </summary>
        private void FillSectionList()
        {
            if (_sectionList == null)
                SectionList = new SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel>(NavigationContext)
                {
                    OnSelectedItemChanged = OnSelectedItemChanged
                };

            if (_cowSectionList == null)
                CowSectionList = new SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel>(NavigationContext)
                {
                    OnSelectedItemChanged = OnSelectedItemChanged
                };

            if (Entity != null && Entity.MappedSectionList != null)
            {
                // The Any check skips AddRange when every section is a WorkSafe one.
                if (Entity.MappedSectionList.Any(x => x.SsmId != EnumsHelper.GetKeyValue(SubModule.WorkSafe)))
                {
                    SectionList.AddRange(Entity.MappedSectionList.Where(x => x.SsmId != EnumsHelper.GetKeyValue(SubModule.WorkSafe))
                                                                            .Select(x => new EPermitPreviewHTMLSectionDetailViewModel(x, NavigationContext)));
                }

                // If there is no WorkSafe section the COW list stays empty and the flag is
                // cleared; nothing in this method sets it back to true.
                if (Entity.MappedSectionList.Any(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.WorkSafe)))
                {
                    CowSectionList.AddRange(Entity.MappedSectionList.Where(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.WorkSafe))
                                                                            .Select(x => new EPermitPreviewHTMLSectionDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    IsCowSectionsAvailable = false;
                }
            }
        }

        private void OnSelectedItemChanged(EPermitPreviewHTMLSectionDetailViewModel selectedSection)
        {
            // A deselection gives a null id: the callback is skipped, but the other list's
            // selection is still reconciled.
            var selectedItem = selectedSection?.EspId;
            if (OnSelectedSectionChanged != null && !string.IsNullOrWhiteSpace(selectedItem))
            {
                OnSelectedSectionChanged.Invoke(selectedItem);
            }
            SetSelectedItemOnSelect(selectedItem);
        }

        /// <summary>
        /// Example: selecting EspId "A" in the COW list makes its SelectedItem.EspId equal "A", so
        /// the main list's selection is set to null. The COW list is checked first, so if both
        /// lists hold "A", the main list is cleared. Nothing happens until both lists exist.
        /// </summary>
        private void SetSelectedItemOnSelect(string espId)
        {
            if (_cowSectionList != null && _sectionList != null)
            {
                if (_cowSectionList.SelectedItem != null && _cowSectionList.SelectedItem.EspId == espId)
                {
                    _sectionList.SelectedItem = null;
                }
                else if (_sectionList.SelectedItem != null && _sectionList.SelectedItem.EspId == espId)
                {
                    _cowSectionList.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Fields are nulled after each list's own Cleanup, so a second call skips them; clearing
        /// the callback releases whoever subscribed.
        /// </summary>
        public override void Cleanup()
        {
            if (_sectionList != null)
            {
                _sectionList.Cleanup();
                _sectionList = null;
            }
            if (_cowSectionList != null)
            {
                _cowSectionList.Cleanup();
                _cowSectionList = null;
            }
            OnSelectedSectionChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}
