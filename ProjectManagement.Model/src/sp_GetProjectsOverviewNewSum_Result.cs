/*
 * Holds one record of the sp_GetProjectsOverviewNewSum_Result complex type: a currency symbol
 * string and seven decimal amounts, all nullable. Because every member may be null, there is no
 * factory method, and a default-constructed instance needs nothing set. Five of the amounts share
 * names and types with members of the project overview record; RealCosts and UnderOver appear only
 * here. Each setter follows the same sequence of change-starting report, SetValidValue check,
 * assignment, then change-done report.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmComplexTypeAttribute(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectsOverviewNewSum_Result")]
	[Serializable]
	[DataContract(IsReference = true)]
	public class sp_GetProjectsOverviewNewSum_Result : ComplexObject
	{
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String symbol
		{
			get
			{
				// Returns the stored symbol, or null if it was never set.
				return _symbol;
			}
			set
			{
				ReportPropertyChanging("symbol");
				// Passing true allows a null symbol, and the string is stored without trimming or
				// other change.
				_symbol = StructuralObject.SetValidValue(value, true, "symbol");
				ReportPropertyChanged("symbol");
			}
		}
		private global::System.String _symbol;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> projectPrice
		{
			get
			{
				return _projectPrice;
			}
			set
			{
				ReportPropertyChanging("projectPrice");
				// For this Nullable<Decimal> amount, SetValidValue has nothing to reject and
				// returns the value as given.
				_projectPrice = StructuralObject.SetValidValue(value, "projectPrice");
				ReportPropertyChanged("projectPrice");
			}
		}
		private Nullable<global::System.Decimal> _projectPrice;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> TimeCosts
		{
			get
			{
				return _TimeCosts;
			}
			set
			{
				ReportPropertyChanging("TimeCosts");
				_TimeCosts = StructuralObject.SetValidValue(value, "TimeCosts");
				ReportPropertyChanged("TimeCosts");
			}
		}
		private Nullable<global::System.Decimal> _TimeCosts;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ExpPrice
		{
			get
			{
				return _ExpPrice;
			}
			set
			{
				ReportPropertyChanging("ExpPrice");
				_ExpPrice = StructuralObject.SetValidValue(value, "ExpPrice");
				ReportPropertyChanged("ExpPrice");
			}
		}
		private Nullable<global::System.Decimal> _ExpPrice;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ResourceCosts
		{
			get
			{
				return _ResourceCosts;
			}
			set
			{
				ReportPropertyChanging("ResourceCosts");
				// The string passed to both reports must match the property name exactly, since it
				// is the name sent to change listeners.
				_ResourceCosts = StructuralObject.SetValidValue(value, "ResourceCosts");
				ReportPropertyChanged("ResourceCosts");
			}
		}
		private Nullable<global::System.Decimal> _ResourceCosts;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ProjectBudget
		{
			get
			{
				return _ProjectBudget;
			}
			set
			{
				ReportPropertyChanging("ProjectBudget");
				// ProjectBudget is stored independently, so no amount in this record is checked
				// against it.
				_ProjectBudget = StructuralObject.SetValidValue(value, "ProjectBudget");
				ReportPropertyChanged("ProjectBudget");
			}
		}
		private Nullable<global::System.Decimal> _ProjectBudget;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> RealCosts
		{
			get
			{
				return _RealCosts;
			}
			set
			{
				ReportPropertyChanging("RealCosts");
				_RealCosts = StructuralObject.SetValidValue(value, "RealCosts");
				ReportPropertyChanged("RealCosts");
			}
		}
		private Nullable<global::System.Decimal> _RealCosts;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> UnderOver
		{
			get
			{
				return _UnderOver;
			}
			set
			{
				ReportPropertyChanging("UnderOver");
				// UnderOver is stored as given and is not derived from ProjectBudget or RealCosts.
				// A caller that changes either of those must also set UnderOver for the three to
				// agree.
				_UnderOver = StructuralObject.SetValidValue(value, "UnderOver");
				ReportPropertyChanged("UnderOver");
			}
		}
		private Nullable<global::System.Decimal> _UnderOver;

		#endregion

	}
}
