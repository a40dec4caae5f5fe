/*
 * Builds the crew list tab of a JSA job edit screen. The constructor wraps each non-deleted crew
 * entry of the shared job in a JSACrewDetailViewModel and adds it to a
 * CrewListCollectionViewModel. It also hooks each entry's PropertyChanged, so any crew change
 * calls the owner's callback to re-evaluate commands. CanSave reports the collection's dirty
 * state, and ClearItemIsDirty resets the crew items, the shared job and the tab together after a
 * save.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class EditStaffTabViewModel : TabItemViewModel<Common.Module.ViewModelBase.JSAJobDetailViewModel>
    {
        #region Attributes
        /// <summary>
        /// Callback supplied by the owning view; it is invoked on every crew item property change
        /// and is also handed to the crew collection.
        /// </summary>
        public System.Action RaiseCommandChanges;
        private string _vesselId;
        private CrewListCollectionViewModel _crewItems;
        private Common.Module.ViewModelBase.JSAJobDetailViewModel _sharedObject;
        #endregion

        #region Properties
        public CrewListCollectionViewModel CrewItems
        {
            get { return _crewItems; }
            set { Set(() => CrewItems, ref _crewItems, value); }
        }

        public Common.Module.ViewModelBase.JSAJobDetailViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }
        #endregion
        #region Constructors
        public EditStaffTabViewModel(INavigationContext context, string vesselId, Common.Module.ViewModelBase.JSAJobDetailViewModel sharedObject, System.Action raiseCommandChanges)
            : base(context, "CREW LIST", true, false)
        {
            _vesselId = vesselId;

            CrewItems = new CrewListCollectionViewModel(NavigationContext, vesselId, sharedObject.JobId, raiseCommandChanges);
            // Entries flagged IsDeleted are left out, so the collection holds only crew still
            // listed on the job.
            if (sharedObject != null)
                if (sharedObject.Entity.CrewList != null)
                    if (sharedObject.Entity.CrewList.Any())
                        foreach (var item in sharedObject.Entity.CrewList.Where(x => x.IsDeleted == false)) CrewItems.Add(new Common.Module.ViewModelBase.JSACrewDetailViewModel(item, NavigationContext));

            // Handlers are attached before RaiseCommandChanges is assigned below; this still works
            // because item_PropertyChanged reads the field each time it fires.
            if (CrewItems != null)
                if (CrewItems.Any())
                    foreach (var crew in CrewItems)
                        crew.PropertyChanged += item_PropertyChanged;

            RaiseCommandChanges = raiseCommandChanges;
            SharedObject = sharedObject;
        }


        /// <summary>
        /// Design-time constructor: outside the designer, CrewItems stays null.
        /// </summary>
        public EditStaffTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "STAFF LIST", true, false)
        {
            if (IsInDesignMode)
            {

                CrewItems = new CrewListCollectionViewModel(NavigationContext);
            }
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only forwards the notification; unlike the task details tab, this handler does not
            // mark the tab dirty.
            RaiseCommandChanges?.Invoke();
        }
        #endregion

        #region Common functions
        public bool CanSave()
		{
			// This will call the IsDirty of the items which will  incorporate
			// all logic that is done by the Viewmodel of the individual products
			// to check if the object is modified or not, it's own logic and rules.
			return CrewItems.IsDirty;
		}

		/// <summary>
		/// Resets dirty state bottom-up: each crew item, then the shared job, then the tab itself,
		/// skipping any member that is null.
		/// </summary>
		public void ClearItemIsDirty()
		{
			if (CrewItems != null)
			{
				// clear all items
				CrewItems.ToList().ForEach(x => x.ClearIsDirty());
			}

            if (SharedObject != null)
            {
                SharedObject.ClearIsDirty();
            }

            ClearIsDirty();
		}

		#endregion

		#region Common methods
		/// <summary>
		/// Cleans up and releases the crew collection; CanSave reads CrewItems directly, so it must
		/// not be called after this.
		/// </summary>
		public override void Cleanup()
		{
			if (CrewItems != null)
			{
				CrewItems.Cleanup();
				CrewItems = null;
			}

			base.Cleanup();
		}
        #endregion

    }
}
