/*
 * Wraps a MapReportFormLibraryRequest entity and exposes its PgrId as a bindable property. Reads
 * give null until an entity is wrapped, and writes are dropped without notification in that case.
 * Otherwise a differing value is stored, AddConditionalIsDirty is called and a change notification
 * follows.
 */
using System.Windows;
using EvraTo.Contracts.Models.Interfaces;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Models;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Extensions;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase{
	/// <summary>
	/// Represents a ViewModel for a single MapReportFormLibraryRequest Instance.
	/// </summary>
	public class MapReportFormLibraryRequestViewModel : BaseEntityWrapper<MapReportFormLibraryRequest>
	{
		public string PgrId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.PgrId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.PgrId, value))
				 { 
					 this.Entity.PgrId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>PgrId);
				}			
			}
		}
	}
}
