/*
 * Holds a label, a master equipment type and a list of remark strings for one piece of equipment.
 * The constructor builds the label; the list is only set from outside, and Cleanup empties and
 * releases it.
 */
using EvraTo.Framework.Common.Services;           
using EvraTo.Framework.Common.ViewModel;            
using System.Collections.Generic;                  
using System.Windows;                                  
using EvraTo.Framework.Common.Module.ViewModelBase;   
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services.Default;
namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class LogBookEquipmentRemarksDataViewModel : BaseViewModel
    {
        #region [Fields]
        private string _label;
        /// <summary>
        /// No constructor sets MasterEquipment, so it keeps the default MainEngine until assigned.
        /// </summary>
        private Enumerations.EquipmentType _masterEquipment;
        private List<string> _remarksList;
        #endregion

        #region [Properties]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this.Set(() => this.Label, ref _label, value);
            }
        }
        public Enumerations.EquipmentType MasterEquipment
        {
            get
            {
                return this._masterEquipment;
            }
            set
            {
                this.Set(() => this.MasterEquipment, ref _masterEquipment, value);
            }
        }
        public List<string> RemarksList
        {
            get
            {
                return this._remarksList;
            }
            set
            {
                this.Set(() => this.RemarksList, ref _remarksList, value);
            }
        }
        #endregion

        public LogBookEquipmentRemarksDataViewModel()
            : base(NavigationContext.DesignContext())
        {
        }
        public LogBookEquipmentRemarksDataViewModel(INavigationContext context, Enumerations.EquipmentType equipment, int equipmentCount)
            : base(context)
        {
            // The description and count are joined with no separator, so a count of 3 is appended
            // straight after the description text.
            this.Label = EnumsHelper.GetDescription(equipment) + equipmentCount.ToString();
        }
        public override void Cleanup()
        {
            // The list is null until RemarksList is assigned, hence the check; Clear empties that
            // same List instance, so any other holder of the reference also sees it empty.
            if (this._remarksList != null)
            {
                this._remarksList.Clear();
                this._remarksList = null;
            }
            base.Cleanup();
        }
    }
}
