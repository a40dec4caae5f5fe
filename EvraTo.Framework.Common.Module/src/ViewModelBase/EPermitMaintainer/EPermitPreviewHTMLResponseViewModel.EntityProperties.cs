/*
 * Wraps an EPermitPreviewHTMLResponse for binding. EpmId, EpmName and Version read from and write
 * to the entity through the same sequence: Changing hook, change check, dirty mark, Changed hook
 * and notification. The section collections and the expansion and availability flags live in
 * fields set through Set, and they never mark the entity dirty. Each constructor that wraps or
 * creates an entity ends in OnInitialised, which calls FillSectionList, so section filling happens
 * during construction. The context-only constructor creates a new entity but goes through the
 * wrapping constructor.
 */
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
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
	/// <summary>
	/// This is the view model implementation for the EPermitPreviewHTMLResponse model.
	/// </summary>
	public partial class EPermitPreviewHTMLResponseViewModel : BaseEntityWrapper<EPermitPreviewHTMLResponse> 
	{

         #region Events
        #endregion

        #region Public Properties

        /// <summary>
        /// With no entity, the getter returns null and the setter ignores the value. An equal value
        /// still raises PropertyChanged but skips the write and the dirty mark.
        /// </summary>
        public String EpmId
		{
			get { return Entity == null ? null : Entity.EpmId; }
			set
			{
				if (Entity != null)
				{
					// The ref hook may rewrite value before it is compared with Entity.EpmId.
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
		
		/// <summary>
		/// Stored in a field rather than on the entity, so assigning a new list notifies bindings
		/// without calling AddConditionalIsDirty.
		/// </summary>
		public SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> SectionList
		{
			get { return _sectionList; }
			set { Set(() => SectionList, ref _sectionList, value); }
        }
        /// <summary>
        /// Kept separate from SectionList and, like it, assigning it never marks the model dirty.
        /// </summary>
        public SpecialisedObservableCollection<EPermitPreviewHTMLSectionDetailViewModel> CowSectionList
        {
            get { return _cowSectionList; }
            set { Set(() => CowSectionList, ref _cowSectionList, value); }
        }
        /// <summary>
        /// IsSectionExpanded and the flags below are view state set through Set, and none of them
        /// touches the entity.
        /// </summary>
        public bool IsSectionExpanded
        {
            get { return _isSectionExpanded; }
            set { Set(() => IsSectionExpanded, ref _isSectionExpanded, value); }
        }
        public bool IsCOWSectionExpanded
        {
            get { return _isCOWSectionExpanded; }
            set { Set(() => IsCOWSectionExpanded, ref _isCOWSectionExpanded, value); }
        }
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
			// Runs after the base constructor has completed, so FillSectionList is called during
			// construction on both the wrapping and the context-only paths.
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
        /// This constructor creates a new empty EPermitPreviewHTMLResponseViewModel without a backing EPermitPreviewHTMLResponse.
        /// </summary>
        public EPermitPreviewHTMLResponseViewModel()
		{		
		}
		#endregion

		#region Events
        private void OnCreated() { }
		
		/// <summary>
		/// The Changing hooks can replace the value through ref before comparison, and the Changed
		/// hooks follow only an actual write. All of them have empty bodies.
		/// </summary>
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
            // The only work done at initialisation. The parameterless constructor never reaches
            // it, so on that path no section list is filled.
            FillSectionList();

        }

        #endregion
        #region Cleanup
        #endregion
    }
}
