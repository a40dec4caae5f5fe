/*
 * Lets the user edit a list of CBM condition ranges and hands the accepted list back to the screen
 * that opened it. Refresh gets a parent id and an existing list in a dictionary. It copies each
 * entry into a new row view model and subscribes to the row's property changes, which re-evaluate
 * whether AddCommand can run. Add checks the rows: no blank bounds, From below To, and each row
 * starting 0.01 after the previous one ends. If all checks pass, Add sends the list through the
 * default Messenger using the parent id as token and then closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Views.PlannedMaintenance.AddJobs;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class EditCbmStandardsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Messenger token taken from Refresh's "ParentId" entry; Add sends the edited list with
        /// it, so only recipients registered under the same id receive it.
        /// </summary>
        private string _parentId;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        private RelayCommand _addCommand;


        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get { return _cBMStandardList; }
            set { Set(() => CBMStandardList, ref _cBMStandardList, value); }
        }


        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access and reused; Cleanup clears the field, so the next access
                // builds a fresh command.
                return _addCommand
                    ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditCbmStandardsViewModel" /> class.
        /// </summary>
        public EditCbmStandardsViewModel()
         : base("Edit CBM Standards", "Edit CBM Standards", null)
        {
            // Sample rows are added only for the designer; at run time the list stays null until
            // Refresh creates it.
            if (IsInDesignMode)
            {
                var designNavigationService = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
                CBMStandardList.Add(new CBMTaskConditionViewModel(new CBMTaskCondition { TcmDescription = "Good", TcmId = "GLAS00000013", ConditionColor = "#FF52A829", FromValue = 0, ToValue = 1 }, designNavigationService));
                CBMStandardList.Add(new CBMTaskConditionViewModel(new CBMTaskCondition { TcmDescription = "Satisfactory", TcmId = "GLAS00000014", ConditionColor = "#FF9D4F9B", FromValue = 2, ToValue = 3 }, designNavigationService));
                CBMStandardList.Add(new CBMTaskConditionViewModel(new CBMTaskCondition { TcmDescription = "Unsatisfactory", TcmId = "GLAS00000015", ConditionColor = "#FFFF8D1F", FromValue = 4, ToValue = 5 }, designNavigationService));
                CBMStandardList.Add(new CBMTaskConditionViewModel(new CBMTaskCondition { TcmDescription = "Unacceptable", TcmId = "GLAS00000016", ConditionColor = "#FFFF2905", FromValue = 6, ToValue = 7 }, designNavigationService));
            }
        }

        private void Add()
        {
            // A null or empty list makes Add do nothing: no alert, no message and no close.
            if (CBMStandardList != null && CBMStandardList.Any())
            {
                bool validateList = true;
                validateList = !CBMStandardList.Any(x => (!x.ToValue.HasValue || !x.FromValue.HasValue));
                if (validateList == false)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Condition ranges cannot be blank.");
                }
                else
                {
                    // Rejects any row whose From is not strictly below its To, e.g. From 3 with To
                    // 3, or From 4 with To 2.
                    validateList = !CBMStandardList.Any(x => (x.FromValue >= x.ToValue && x.FromValue.HasValue && x.ToValue.HasValue));
                    if (validateList == false)
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "From value cannot be greater than or equal to To value.");
                    }
                    else
                    {
                        // Compares neighbours in list order, not sorted order: each row's ToValue
                        // plus 0.01 must exactly equal the next row's FromValue, e.g. a row ending
                        // at 1.99 followed by one starting at 2.00 passes, while a start of 2.50
                        // fails. The last row has no successor, hence the break.
                        for (int i = 0; i < CBMStandardList.Count; i++)
                        {
                            if (i == CBMStandardList.Count - 1)
                            {
                                break;
                            }
                            if (CBMStandardList[i].ToValue + (decimal).01 == CBMStandardList[i + 1].FromValue)
                            { continue; }
                            else
                            {
                                validateList = false;
                                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Condition ranges must be continuous.");
                                break;
                            }

                        }
                    }
                }
                // validateList is false after any of the three failed checks, each of which has
                // already alerted the user, so only a list passing all of them is sent.
                if (validateList == true)
                {
                    Messenger.Default.Send(CBMStandardList, this._parentId);
                    // The list is sent before CanClose is checked, so recipients get it even if
                    // the screen stays open.
                    if (CanClose())
                    {
                        this.CloseAfterSave();
                    }
                }
            }
        }

        private bool CanAdd()
        {
            // Enabled only when at least one row reports IsDirty.
            return (CBMStandardList != null && CBMStandardList.Any(x => x.IsDirty));
        }
        private void Entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised by any subscribed row's property change so the Add button re-queries CanAdd.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        protected override void Refresh(object parameter)
        {
            SpecialisedObservableCollection<CBMTaskConditionViewModel> conditionStandardsList = null;
            // Expects both "ParentId" and "ConditionStandardsList" keys; a missing key or wrong
            // value type throws. Any other parameter keeps the previous parent id and adds no
            // rows.
            if (parameter is Dictionary<String, Object> dictionaryParam)
            {
                this._parentId = (string)dictionaryParam["ParentId"];
                conditionStandardsList = ((SpecialisedObservableCollection<CBMTaskConditionViewModel>)dictionaryParam["ConditionStandardsList"]);
            }
            if (CBMStandardList == null)
            {
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
            }
            if (conditionStandardsList != null && conditionStandardsList.Any())
            {


                // Rows are appended without clearing the list first. Each is a new view model
                // built from a new condition filled with the passed row's values, so edits here
                // change these copies, not the caller's rows.
                CBMStandardList.AddRange(conditionStandardsList.Select(x => new CBMTaskConditionViewModel(new CBMTaskCondition
                {
                    FromValue = x.FormStandValue,
                    ToValue = x.ToStandValue,
                    PstId = x.PstId,
                    CjpId = x.CjpId,
                    PttId = x.PttId,
                    SortOrder = x.SortOrder,
                    ConditionColor = x.ConditionColor,
                    TcmId = x.TcmId,
                    TcmDescription = x.TcmDescription,
                    IsDeleted = x.IsDeleted,
                    TtvId = x.TtvId

                }, NavigationContext)));
                // Subscribes every row now in the list, so edits drive RaiseCommandChanges.
                CBMStandardList.ToList().ForEach(x => x.PropertyChanged += Entity_PropertyChanged);
            }
        }


        public override void Cleanup()
        {
            if (this._addCommand != null)
            {
                this._addCommand = null;
            }
            base.Cleanup();
        }
    }
}
