/*
 * Backs a defect entry form on top of BaseViewModel, exposing the defect's category, equipment,
 * type, priority, title, reported date and description as change-notifying properties, along with
 * spares and crew lists. Each setter routes through the base Set helper, and most call AddIsDirty
 * only when Set returns true. Display-name properties and the two list properties never mark the
 * model dirty. The constructor registers validation rules that require a defect type id and a
 * description.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
	public class HotelDefectManagerViewModel:BaseViewModel
	{
        #region Private fields

        /// <summary>
        /// Most values come in pairs: an Id field and a matching display-text field.
        /// </summary>
        private string _defectCategoryId;
        private string _defectCategory;
        private bool _selfAssigned;
        private string _defectEquipementId;
        private string _defectEquipement;
        private string _defectTitle;
        private string _defectTypeId;
        private string _defectType;
        private string _defectPriorityId;
        private string _defectPriority;
        /// <summary>
        /// A non-nullable DateTime, so it holds DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime _defectReportedDate;
        private string _defectDescription;
        private List<HotelDefectManagerMapppedSparesViewModel> _mappedSparesList;
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewList;
        #endregion

        #region Public fields

        public string DefectCategoryId
        {
            get
            {
                return _defectCategoryId;
            }
            set
            {
                // AddIsDirty runs only when Set returns true, so assigning a value that Set
                // rejects leaves the dirty state as it was.
                if (Set(() => DefectCategoryId, ref _defectCategoryId, value))
                    AddIsDirty();
            }
        }

        public string DefectCategory
        {
            get
            {
                return _defectCategory;
            }
            set
            {
                // No AddIsDirty call here: changing only the category text never marks the model
                // dirty, unlike DefectCategoryId.
                Set(() => DefectCategory, ref _defectCategory, value);
            }
        }

        public bool SelfAssigned
        {
            get
            {
                return _selfAssigned;
            }
            set
            {
                if (Set(() => SelfAssigned, ref _selfAssigned, value))
                    AddIsDirty();
            }
        }

        public string DefectEquipementId
        {
            get
            {
                return _defectEquipementId;
            }
            set
            {
                if (Set(() => DefectEquipementId, ref _defectEquipementId, value))
                    AddIsDirty();
            }
        }

        public string DefectEquipement
        {
            get
            {
                return _defectEquipement;
            }
            set
            {
                // Like DefectCategory, this display text does not mark the model dirty.
                Set(() => DefectEquipement, ref _defectEquipement, value);
            }
        }       

        public string DefectTitle
        {
            get => _defectTitle;
            set
            {
                if (Set(() => DefectTitle, ref _defectTitle, value))
                    AddIsDirty();
            }
        }

        public string DefectTypeId
        {
            get
            {
                return _defectTypeId;
            }
            set
            {
                if (Set(() => DefectTypeId, ref _defectTypeId, value))
                    AddIsDirty();
            }
        }

        public string DefectType
        {
            get
            {
                return _defectType;
            }
            set
            {
                // Unlike the category and equipment display texts, the type and priority display
                // texts do mark the model dirty.
                if (Set(() => DefectType, ref _defectType, value))
                    AddIsDirty();
            }
        }

        public string DefectPriorityId
        {
            get
            {
                return _defectPriorityId;
            }
            set
            {
                if (Set(() => DefectPriorityId, ref _defectPriorityId, value))
                    AddIsDirty();
            }
        }

        public string DefectPriority
        {
            get
            {
                return _defectPriority;
            }
            set
            {
                if (Set(() => DefectPriority, ref _defectPriority, value))
                    AddIsDirty();
            }
        }

        public DateTime DefectReportedDate
        {
            get
            {
                return _defectReportedDate;
            }
            set
            {
                if (Set(() => DefectReportedDate, ref _defectReportedDate, value))
                    AddIsDirty();
            }
        }

        public string DefectDescription
        {
            get
            {
                return _defectDescription;
            }
            set
            {
                if (Set(() => DefectDescription, ref _defectDescription, value))
                    AddIsDirty();
            }
        }

        public List<HotelDefectManagerMapppedSparesViewModel> MappedSparesList
        {
            get
            {
                return _mappedSparesList;
            }
            set
            {
                // Replacing the list goes through Set, but the model is never marked dirty, and
                // adding or removing items inside the existing List raises nothing from this
                // property.
                Set(() => MappedSparesList, ref _mappedSparesList, value);
            }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewList

        {
            get
            {
                return _crewList;
            }
            set
            {
                // Assigning a new collection does not mark the model dirty either.
                Set(() => CrewList, ref _crewList, value);
            }
        }

        #endregion

        public HotelDefectManagerViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // Rules are registered during construction, so they are in place before any property
            // is bound or edited.
            CreateValidationRules();
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. Only
        /// DefectTypeId and DefectDescription are checked here.
        /// </summary>
        public void CreateValidationRules()
        {
            AddPropertyValidation(() => DefectTypeId, () =>
            {
                string err = string.Empty;
                // IsNullOrWhiteSpace treats null, "" and whitespace-only input alike. For example,
                // a DefectTypeId of "  " yields "Select defect type".
                if (string.IsNullOrWhiteSpace(DefectTypeId))
                {
                    err = "Select defect type";
                }
                return err;
            });

            AddPropertyValidation(() => DefectDescription, () =>
            {
                string err = string.Empty;
                // A description such as "\t " fails the check and yields "Enter description",
                // while any non-blank text such as "Leak" passes with an empty string.
                if (string.IsNullOrWhiteSpace(DefectDescription))
                {
                    err = "Enter description";
                }
                return err;
            });
        }
    }
}
