/*
 * Wraps an answer-type library entity for binding, exposing its fields as properties that mark the
 * wrapper dirty only on a real change and always raise a notification while an entity exists. It
 * also exposes a command that opens a dialog for the additional details mapped to this answer
 * type, passing the wrapper itself. The command is enabled only when MappedAdditionalDetailsCount
 * is not zero.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.ComponentModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EnvironmentAnswerTypeResponseViewModel : BaseEntityWrapper<EnvironmentAnswerTypeResponse>
    {
        #region Private Members

        /// <summary>
        /// Created on first access to NoOfMappedDetailsCommand and reused after that.
        /// </summary>
        private RelayCommand _noOfMappedDetailsCommand;
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String EalIdAnswerType
        {
            get { return Entity != null ? Entity.EalIdAnswerType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EalIdAnswerType, value))
                    {
                        Entity.EalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdAnswerType);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String AnswerTypeName
        {
            get { return Entity != null ? Entity.AnswerTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerTypeName, value))
                    {
                        Entity.AnswerTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerTypeName);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public Int32 MappedAdditionalDetailsCount
        {
            // Reads as 0 when there is no entity, which also leaves the command disabled.
            get { return Entity != null ? Entity.MappedAdditionalDetailsCount : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedAdditionalDetailsCount, value))
                    {
                        Entity.MappedAdditionalDetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedAdditionalDetailsCount);
                }
            }
        }
        public RelayCommand NoOfMappedDetailsCommand
        {
            get
            {
                // Binds OpenMappedDetails as the action and CanOpenMappedDetails as the enabled
                // check; the command is built only once.
                return _noOfMappedDetailsCommand ?? (_noOfMappedDetailsCommand = new RelayCommand(OpenMappedDetails, CanOpenMappedDetails));
            }
        }

        #endregion
        private void OpenMappedDetails()
        {
            // Passes this wrapper to the dialog, so the dialog can read the answer type and its
            // fields directly.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog(base.NavigationContext, this);
        }

        private bool CanOpenMappedDetails()
        {
            // Any count other than zero enables the command, for example a count of 3; a count of
            // 0 disables it.
            return MappedAdditionalDetailsCount != 0 ? true : false;
        }

    }
}
