/*
 * Groups crew experience response view models under one title, exposing the title and the
 * collection as bindable properties whose setters go through the base Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public class CrewExperienceResponseGroupViewModel : BaseViewModel
    {
        private string _experienceTitle;
        public string ExperienceTitle
        {
            get
            { return _experienceTitle; }
            set
            { Set(() => ExperienceTitle, ref _experienceTitle, value); }
        }

        /// <summary>
        /// Nothing here creates the collection, so it stays null until a whole collection is
        /// assigned through the setter.
        /// </summary>
        private SpecialisedObservableCollection<CrewExperienceResponseViewModel> _crewExperienceDetails;
        public SpecialisedObservableCollection<CrewExperienceResponseViewModel> CrewExperienceDetails
        {
            get { return _crewExperienceDetails; }
            set { Set(() => CrewExperienceDetails, ref _crewExperienceDetails, value); }
        }
    }
}
