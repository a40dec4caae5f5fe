/*
 * Backs an add/edit dialog for a payscale item. Refresh picks the mode from its parameter,
 * rebuilds the fixed attribute choices and the type lookup, then preselects a type from the item's
 * Earning flag. SaveCommand sends the item on the default messenger under the
 * "RefreshPayscaleItemToken" token, shows a confirmation and closes the dialog. Cleanup tears down
 * the item, both lists and the cached command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AddEditPayscaleItemViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// In edit mode this is the instance passed to Refresh; in add mode Refresh creates a new
        /// one.
        /// </summary>
        private PayscaleItemContractViewModel _payscaleObject;

        private SpecialisedObservableCollection<AttributeDetailsViewModel> _attributeList;

        private SpecialisedObservableCollection<Lookup> _typeList;

        /// <summary>
        /// Built lazily by SaveCommand and reset to null in Cleanup, so a later access creates a
        /// fresh command.
        /// </summary>
        private RelayCommand _saveCommand = null;

        #endregion Private Fields

        #region Public Properties     

        /// <summary>
        /// Gets sets the PayScaleObject.
        /// </summary>      
        public PayscaleItemContractViewModel PayScaleObject
        {
            get
            {
                return _payscaleObject;
            }

            set
            {
                Set(() => this.PayScaleObject, ref _payscaleObject, value);
            }
        }

        public SpecialisedObservableCollection<AttributeDetailsViewModel> AttributeDetailList
        {
            get
            {
                return _attributeList;
            }

            set
            {
                Set(() => this.AttributeDetailList, ref _attributeList, value);
            }

        }

        public SpecialisedObservableCollection<Lookup> TypeList
        {
            get
            {
                return _typeList;
            }

            set
            {
                Set(() => this.TypeList, ref _typeList, value);
            }
        }
        #endregion Public Properties

        #region Commands

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveAddEditData, CanSaveAddEditData));
            }
        }

        #endregion Commands

        #region Constructor
        /// <summary>
        /// Passes empty strings and null to the base; the dialog Title is set later, in Refresh.
        /// </summary>
        public AddEditPayscaleItemViewModel()
            : base(string.Empty, string.Empty, null)
        {

        }
        #endregion Constructor
        #region Protected Methods

        /// <summary>
        /// Refresh specific data
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // A non-null parameter means edit mode; if it is not a PayscaleItemContractViewModel,
            // the as-cast leaves PayScaleObject null, which the check further down tolerates.
            if (parameter!=null)
            {
                this.Title = "Edit Payscale item";
                PayScaleObject = parameter as PayscaleItemContractViewModel;
            }
            else
            {
                this.Title = "Add Payscale item";
                PayScaleObject = new PayscaleItemContractViewModel();
            }

            // A new collection is needed here because InitialiseTypeList only adds entries, so
            // each Refresh starts with exactly the five types instead of appending to earlier
            // ones.
            TypeList = new SpecialisedObservableCollection<Lookup>();
            InitialiseAttributeList();
            InitialiseTypeList();
            if (PayScaleObject!=null)
            {
                // Earning true selects identifier "1" (Earning) and false selects "2"
                // (Contributions), so types "3" to "5" are never preselected; FirstOrDefault
                // yields null if the identifier is absent.
                if (PayScaleObject.Earning)
                {
                    TypeList.SelectedItem= TypeList.Where(x => x.Identifier == "1").FirstOrDefault();
                }
                else
                {
                    TypeList.SelectedItem = TypeList.Where(x => x.Identifier == "2").FirstOrDefault();
                }
            }


        }

        #endregion Protected Methods

        #region Other Functions
        private void SaveAddEditData()
        {
            List<AttributeDetailsViewModel> attributelist= new List<AttributeDetailsViewModel>();
            // Selected rows are copied into new instances that carry only Name and Description,
            // with IsSelected forced to true.
            attributelist = this.AttributeDetailList.Where(x => x.IsSelected == true).Select(x => new AttributeDetailsViewModel()
            {
                IsSelected=true,
                Description=x.Description,
                Name=x.Name

            }).ToList();

            // Recipients registered for this token receive the item instance itself; the send
            // happens before the alert and before Close.
            Messenger.Default.Send(PayScaleObject, "RefreshPayscaleItemToken");
            this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data saved successfully");
            Close();
        }
        /// <summary>
        /// Always returns true, so the save command is always enabled.
        /// </summary>
        private bool CanSaveAddEditData()
        {
            return true;
        }

        /// <summary>
        /// To initialise the values for the AttributeDetails
        /// </summary>
        private void InitialiseAttributeList()
        {
            // Six attributes, all unselected, are rebuilt on every Refresh, so selections made in
            // an earlier session are not carried over and nothing from PayScaleObject sets
            // IsSelected here.
            SpecialisedObservableCollection<AttributeDetailsViewModel> attributelist = new SpecialisedObservableCollection<AttributeDetailsViewModel>
            {
                new AttributeDetailsViewModel
                {
                    Description=@"Manual Adjustment - Makes a deduction or earning available in the pop-up list of manual adjustment, so long as the payscale item is not already in use in the vessel portage bill.",
                    Name="Manual Adjustments",
                    IsSelected=false

                },

                new AttributeDetailsViewModel
                {
                    Description=@"this is test",
                    Name="Onboard",
                    IsSelected=false

                },

                new AttributeDetailsViewModel
                {
                    Description=@"this is test",
                    Name="Formulae Attributes",
                    IsSelected=false

                },

                new AttributeDetailsViewModel
                {
                    Description=@"this is test",
                    Name="Portage Template",
                    IsSelected=false

                },

                new AttributeDetailsViewModel
                {
                    Description=@"this is test",
                    Name="Wage Scale",
                    IsSelected=false

                },

                new AttributeDetailsViewModel
                {
                    Description=@"this is test",
                    Name="Locked",
                    IsSelected=false

                }
            };


            this.AttributeDetailList = attributelist;


        }


        /// <summary>
        /// To initialise the values for the TypeList
        /// </summary>
        private void InitialiseTypeList()
        {
            // Identifiers are the strings "1" to "5"; Refresh matches only "1" and "2", so
            // changing those two values changes which type is preselected.
            TypeList.Add(new Lookup()
            {
                Description = "Earning",
                Identifier = "1"

            });

            TypeList.Add(new Lookup()
            {
                Description = "Contributions",
                Identifier = "2"

            });

            TypeList.Add(new Lookup()
            {
                Description = "Standard Earnings",
                Identifier = "3"

            });

            TypeList.Add(new Lookup()
            {
                Description = "Optional Earnings",
                Identifier = "4"

            });

            TypeList.Add(new Lookup()
            {
                Description = "Deductions",
                Identifier = "5"

            });
        }

        #endregion Other Functions

        #region IDisposal
        /// <summary>
        /// Each member is cleaned up before being set to null, and the null checks mean a repeated
        /// call skips members that are already cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (PayScaleObject != null)
            {
                PayScaleObject.Cleanup();
                PayScaleObject = null;
            }

            if (AttributeDetailList != null)
            {
                AttributeDetailList.Cleanup();
                AttributeDetailList = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }
            // Dropping the cached command lets SaveCommand build a new one if this instance is
            // used again after cleanup.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion IDisposal
    }
}
