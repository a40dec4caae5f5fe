/*
 * Observable holder of one grid row's department, project and vessel values on the debit and
 * credit sides, each setter raising change notification through MvvmLight's Set. Department and
 * project have both Dr and Cr properties; vessel has only DrVessel.
 */
#region Resources
using GalaSoft.MvvmLight;
#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Data

{
    public class GridRowDetail : ObservableObject
    {
      
        #region Class Data members
        private  string drDepartment;
        private string crDepartment;
        private string drProject;
        private string crProject;
        private string drVessel;
        #endregion

        #region Class Properties

        /// <summary>
        /// Set compares strings by value, so assigning the current text raises no notification.
        /// </summary>
        public string DrDepartment
        {
          get { return this.drDepartment; }
          set
            {
              Set(() => DrDepartment, ref drDepartment, value);
            }
        } 

    public string CrDepartment
        {
          get { return this.crDepartment; }
          set
          {
            Set(() => CrDepartment, ref crDepartment, value);
          }
        } 


    public string DrProject
        {
          get { return this.drProject; }
          set
            {
              Set(() => DrProject, ref drProject, value);
            }

        } 

    public string CrProject
        {
          get { return this.crProject; }
          set
          {
            Set(() => CrProject, ref crProject, value);
          }

        } 

     public string DrVessel
        {
          get { return this.drVessel; }
          set
          {
            Set(() => DrVessel, ref drVessel, value);
          }
        }
  


    #endregion


    }
}
