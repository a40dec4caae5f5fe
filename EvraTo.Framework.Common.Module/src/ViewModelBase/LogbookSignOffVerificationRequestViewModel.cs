/*
 * Wraps a LogbookSignOffVerificationRequest so its user, login, password and crew fields can be
 * bound and edited. Every setter writes through to the wrapped Entity only when that entity is
 * non-null. A setter that receives a different value stores it and calls AddConditionalIsDirty,
 * and every setter then calls RaisePropertyChanged. The constructor builds the request itself, so
 * each wrapper gets its own newly created entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LogbookSignOffVerificationRequestViewModel : BaseEntityWrapper<LogbookSignOffVerificationRequest>
    {

        public string UserId 
        {
            get { return this.Entity != null ? this.Entity.UserId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // A case-sensitive value comparison decides whether the new identifier is
                    // stored and the dirty hook called. The notification below runs either way.
                    if (!object.Equals(this.Entity.UserId, value))
                    {
                        this.Entity.UserId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserId);
                }
            }
        }

        public string UserLoginId 
        {
            get { return this.Entity != null ? this.Entity.UserLoginId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserLoginId, value))
                    {
                        this.Entity.UserLoginId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserLoginId);
                }
            }
        }

        /// <summary>
        /// Password goes through the same compare, mark and notify path as every other field. Each
        /// assigned value reaches Entity.Password directly, and the getter returns Entity.Password
        /// as stored.
        /// </summary>
        public string Password 
        {
            get { return this.Entity != null ? this.Entity.Password : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Password, value))
                    {
                        this.Entity.Password = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Password);
                }
            }
        }

        public string CrewId 
        {
            get { return this.Entity != null ? this.Entity.CrewId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        /// <summary>
        /// CrewIdTemp is a separate entity field from CrewId; setting one never updates the other.
        /// </summary>
        public string CrewIdTemp 
        {
            get { return this.Entity != null ? this.Entity.CrewIdTemp : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewIdTemp, value))
                    {
                        this.Entity.CrewIdTemp = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewIdTemp);
                }
            }
        }


        /// <summary>
        /// The base call receives a new LogbookSignOffVerificationRequest built here, so the
        /// wrapper is handed its entity at construction. The caller chooses only the navigation
        /// context and isStartMarkingDirty; the other two flags are fixed at true.
        /// </summary>
        public LogbookSignOffVerificationRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LogbookSignOffVerificationRequest(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
