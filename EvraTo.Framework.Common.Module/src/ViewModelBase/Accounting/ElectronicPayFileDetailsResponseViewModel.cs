/*
 * Wraps an electronic payment file response. It exposes when the file was generated and whether it
 * has been downloaded as editable properties, plus a display string for the generation date. The
 * setters write through to the entity and notify the view.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class ElectronicPayFileDetailsResponseViewModel : BaseEntityWrapper<ElectronicPayFileDetailsResponse>
    {
        #region Public Properties
        public DateTime GeneratedOn
        {
            get { return Entity == null ? default(DateTime) : Entity.GeneratedOn; }
            // With no entity the assignment is ignored. The dirty flag changes only when the value
            // differs, but the notification is raised for every assignment.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneratedOn, value))
                    {
                        Entity.GeneratedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneratedOn);
                }
            }
        }
        /// <summary>
        /// This is a nullable flag, so unknown is distinct from false, and moving between null and
        /// false counts as a change under object.Equals.
        /// </summary>
        public bool? IsFileDownloaded
        {
            get { return Entity == null ? default(bool?) : Entity.IsFileDownloaded; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFileDownloaded, value))
                    {
                        Entity.IsFileDownloaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileDownloaded);
                }
            }
        }
        public string FilteredDate
        {
            // It formats the generation date as a two-digit day, an abbreviated month and a
            // four-digit year. It returns null only when there is no entity, because GeneratedOn
            // is non-nullable.
            get
            {
                if (Entity != null && Entity.GeneratedOn != null)
                {
                    return Entity.GeneratedOn.ToString("dd MMM yyyy");
                }
                else
                {
                    return default(string);
                }
            }
        }

        #endregion

    }
}
