/*
 * Builds the list of hazard pictures for the hazard identification dialog, one titled image per
 * HazardImages value. The constructor fills HazardIdentificationList through LoadHazardsList,
 * which replaces the collection on every call rather than appending to it. Cleanup empties and
 * drops the list before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.Enumeration;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;


namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// View model of the hazard identification dialog.
    /// </summary>
    public class HazardIdentificationDialogViewModel:BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// _hazardIdentification List
        /// </summary>
        private SpecialisedObservableCollection<HazardIdentificationImageViewModel> _hazardIdentificationList;

        #endregion

        #region Properties

        /// <summary>
        /// Bound list of hazard entries; it is null only after Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<HazardIdentificationImageViewModel> HazardIdentificationList
        {
            get
            {
                return _hazardIdentificationList;
            }

            set
            {
                Set(() => this.HazardIdentificationList, ref this._hazardIdentificationList, value);
            }
        }
        #endregion

        #region Contractors


        /// <summary>
        /// The default constructor.
        /// </summary>
        public HazardIdentificationDialogViewModel() : base("Hazard Identification", "Hazard Identification", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {            
            // Runs in every mode, so the list is filled as soon as the view model exists.
            LoadHazardsList();
            //Design mode data.
            if (IsInDesignMode)
            {
                LoadHazardsList();
            }
        }

        #endregion

        /// <summary>
        /// Loads the list of hazard images.
        /// </summary>
        private void LoadHazardsList()
        {
            // A new collection is assigned through the property setter, so a repeated call
            // replaces the earlier entries instead of duplicating them.
            HazardIdentificationList = new SpecialisedObservableCollection<HazardIdentificationImageViewModel>();

            // Enum.GetValues returns the values in ascending order of their underlying numbers,
            // and that order becomes the display order.
            foreach (HazardImages structureImages in Enum.GetValues(typeof(HazardImages)))
            {                                                            
                // The title is the value's description, and the image comes from a pack URI into
                // the Images/Hazard folder of the resource assembly; a key value K gives
                // .../Images/Hazard/K.
                HazardIdentificationList.Add(new HazardIdentificationImageViewModel() { Title = structureImages.GetDescription(), HazardImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(@"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Hazard/" + structureImages.GetKeyValue())) });
            }
        }



        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {


            if (this.HazardIdentificationList != null)
            {
                // The items are removed before the list is released, so any view still holding the
                // collection sees it empty.
                HazardIdentificationList.Clear();
                HazardIdentificationList = null;
            }

            base.Cleanup();
        }
    }
}
