using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Resources;
using EvraTo.Contracts.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Data.Model;
using EvraTo.Contracts.Service;
using EvraTo.DataServices.Shared.Enumerations.MarineModule;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
	/// <summary>
	/// This is the view model implementation for the EPermitPreviewHTMLResponse model.
	/// </summary>
	public class EPermitPreviewHTMLResponseViewModel : BaseEntityWrapper<EPermitPreviewHTMLResponse> 
	{
     
         #region Events
      /// <summary>
      /// Receives the EspId of the newly selected section from either list. It is never invoked
      /// with a null or blank id.
      /// </summary>
      public Action<string> OnSelectedSectionChanged;
        #endregion

        #region Public Properties

        public String EpmId
		{
			get { return Entity == null ? null : Entity.EpmId; }
			set
			{
				if (Entity != null)
				{
					OnEpmIdChanging(ref value);
					
					if (!object.Equals(Entity.EpmId, value))
					{
						Entity.EpmId = value;
						AddConditionalIsDirty();
						OnEpmIdChanged();
					}
					RaisePropertyChanged(() => EpmId);
				}
			}
		}
		
		public String EpmName
		{
			get { return Entity == null ? null : Entity.EpmName; }
			set
			{
				if (Entity != null)
				{
					OnEpmNameChanging(ref value);
					
					if (!object.Equals(Entity.EpmName, value))
					{
						Entity.EpmName = value;
						AddConditionalIsDirty();
						OnEpmNameChanged();
					}
					RaisePropertyChanged(() => EpmName);
				}
			}
		}
		
		public String Version
		{
			get { return Entity == null ? null : Entity.Version; }
			set
			{
				if (Entity != null)
				{
					OnVersionChanging(ref value);
					
					if (!object.Equals(Entity.Version, value))
					{
						Entity.Version = value;
						AddConditionalIsDirty();
						OnVersionChanged();
					}
					RaisePropertyChanged(() => Version);
				}
			}
        }

        private SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> _sectionList;
		
		/// <summary>
		/// Holds every mapped section whose SsmId is not the COW sub-module key.
		/// </summary>
		public SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> SectionList
		{
			get { return _sectionList; }
			set { Set(() => SectionList, ref _sectionList, value); }
        }

        private SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> _cowSectionList;
        /// <summary>
        /// Holds the sections whose SsmId equals the COW sub-module key. Together with SectionList,
        /// each mapped section appears in exactly one list.
        /// </summary>
        public SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> CowSectionList
        {
            get { return _cowSectionList; }
            set { Set(() => CowSectionList, ref _cowSectionList, value); }
        }
        /// <summary>
        /// The ordinary section group starts expanded and the COW group starts collapsed.
        /// </summary>
        private bool _isSectionExpanded = true;
        public bool IsSectionExpanded
        {
            get { return _isSectionExpanded; }
            set { Set(() => IsSectionExpanded, ref _isSectionExpanded, value); }
        }
        private bool _isCOWSectionExpanded;
        public bool IsCOWSectionExpanded
        {
            get { return _isCOWSectionExpanded; }
            set { Set(() => IsCOWSectionExpanded, ref _isCOWSectionExpanded, value); }
        }

        /// <summary>
        /// Starts true and is set false only when the entity has a mapped list with no COW section.
        /// With no Entity or no list it stays true.
        /// </summary>
        private bool _isCowSectionsAvailable = true;
        public bool IsCowSectionsAvailable
        {
            get { return _isCowSectionsAvailable; }
            set { Set(() => IsCowSectionsAvailable, ref _isCowSectionsAvailable, value); }
        }

        #endregion


        #region Constructors
        /// <summary>
        /// This constructor creates a new EPermitPreviewHTMLResponseViewModel and then wraps the supplied model
        /// within the new new view model.
        /// </summary>
        public EPermitPreviewHTMLResponseViewModel(EPermitPreviewHTMLResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}
		
		/// <summary>
		/// This constructor creates a new EPermitPreviewHTMLResponseViewModel and then wraps the supplied model
		/// within the new new view model.
		/// </summary>
        public EPermitPreviewHTMLResponseViewModel(EPermitPreviewHTMLResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// The lists are filled once here from the entity as it stands. The parameterless
			// constructor skips this, leaving both lists null.
			OnInitialised();
		}
		
		/// <summary>
		/// This constructor creates a new EPermitPreviewHTMLResponseViewModel.
		/// </summary>
        public EPermitPreviewHTMLResponseViewModel(INavigationContext context)
			: this(new EPermitPreviewHTMLResponse(), context, true)
		{
		}
		
		/// <summary>
		/// This constructor creates a new EPermitPreviewHTMLResponseViewModel.
		/// </summary>
        public EPermitPreviewHTMLResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EPermitPreviewHTMLResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

        /// <summary>
        /// This constructor creates a new empty EPermitPreviewHTMLResponseViewModel without a backing EPermitPreviewHTMLResponse.
        /// </summary>
        public EPermitPreviewHTMLResponseViewModel()
		{		
		}
		#endregion

		#region Events
        private void OnCreated() { }
		
		private void OnEpmIdChanging(ref String value) { }
        private void OnEpmIdChanged() { }
		private void OnEpmNameChanging(ref String value) { }
        private void OnEpmNameChanged() { }
		private void OnVersionChanging(ref String value) { }
        private void OnVersionChanged() { }
		
		#endregion

        #region Private methods
        /// <summary>
        /// InitialiseLists
        /// </summary>
        private void OnInitialised()
        {
            FillSectionList();

        }

        /// <summary>
        /// Appends without clearing, so a second call would add every section again; only
        /// OnInitialised calls it.
        /// </summary>
        private void FillSectionList()
        {
            // Built through the property setter so bindings are notified. Both lists share one
            // selection handler, which is what keeps the selection to a single list.
            if (_sectionList == null)
                SectionList = new SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel>(NavigationContext) { OnSelectedItemChanged = OnSelectedItemChanged };
            if(_cowSectionList == null)
                CowSectionList = new SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel>(NavigationContext) { OnSelectedItemChanged = OnSelectedItemChanged };

            if (Entity != null && Entity.MappedSectionList != null)
            {
                // Both lists are split by the same key with opposite tests. For example, five
                // mapped sections with two carrying the COW key give three in SectionList and two
                // in CowSectionList, each kept in the entity's order.
                if (Entity.MappedSectionList.Any(x => x.SsmId != EnumsHelper.GetKeyValue(SubModule.COW)))
                {
                    SectionList.AddRange(Entity.MappedSectionList.Where(x => x.SsmId != EnumsHelper.GetKeyValue(SubModule.COW)).Select(x => new EPermitPreviewHTMLSectionDetailViewModel(x, NavigationContext)));
                }
                if (Entity.MappedSectionList.Any(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.COW)))
                {
                    CowSectionList.AddRange(Entity.MappedSectionList.Where(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.COW)).Select(x => new EPermitPreviewHTMLSectionDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    // Only the absence of a COW section clears this; an empty ordinary list has no
                    // matching flag.
                    IsCowSectionsAvailable = false;
                }
            }
        }

        private void OnSelectedItemChanged(EPermitPreviewHTMLSectionDetailViewModel obj)
        {
            // obj is null when a selection is cleared. The callback is then skipped, but the other
            // list is still checked.
            var espId = obj?.EspId;
            if (OnSelectedSectionChanged != null && !string.IsNullOrWhiteSpace(espId))
            {
                OnSelectedSectionChanged(espId);
            }
            SetSelectedItemOnSelect(espId);
        }

        /// <summary>
        /// Whichever list holds the item with this EspId keeps its selection, and the other list's
        /// selection is cleared. The COW list is checked first, so if both selections share the id,
        /// the ordinary one is cleared.
        /// </summary>
        private void SetSelectedItemOnSelect(string espId)
        {
            // Both lists are null after Cleanup, or when OnInitialised never ran, and then nothing
            // is changed.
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
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            if (_sectionList != null)
            {
                // Each collection is cleaned up before its reference is dropped, and the callback
                // is cleared before the base cleanup.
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
