/*
 * Carries one record of the sp_GetProjectsOverviewNewActivitySum_Result complex type: a currency
 * string and six decimal amounts, all nullable. There is no factory method because no member has
 * to be supplied. Each setter brackets its write with ReportPropertyChanging and
 * ReportPropertyChanged, so a parent object or a property-change subscriber hears of every write.
 * The amounts are only stored, never computed here, so any arithmetic relation between them
 * depends on whoever fills the object.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmComplexTypeAttribute(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectsOverviewNewActivitySum_Result")]
	[Serializable]
	[DataContract(IsReference = true)]
	public class sp_GetProjectsOverviewNewActivitySum_Result : ComplexObject
	{
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> Price
		{
			// Returns the stored field as last set or deserialized; it is null until then.
			get
			{
				return _Price;
			}
			set
			{
				ReportPropertyChanging("Price");
				// For a Nullable<Decimal>, SetValidValue performs no range or scale check, so a
				// value such as 12.345 or null is stored exactly as given.
				_Price = StructuralObject.SetValidValue(value, "Price");
				ReportPropertyChanged("Price");
			}
		}
		private Nullable<global::System.Decimal> _Price;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String Currency
		{
			get
			{
				return _Currency;
			}
			set
			{
				ReportPropertyChanging("Currency");
				// Passing true lets Currency be null, so amounts can be present with no currency
				// text alongside them.
				_Currency = StructuralObject.SetValidValue(value, true, "Currency");
				ReportPropertyChanged("Currency");
			}
		}
		private global::System.String _Currency;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ResourceCost
		{
			get
			{
				return _ResourceCost;
			}
			set
			{
				ReportPropertyChanging("ResourceCost");
				_ResourceCost = StructuralObject.SetValidValue(value, "ResourceCost");
				ReportPropertyChanged("ResourceCost");
			}
		}
		private Nullable<global::System.Decimal> _ResourceCost;
		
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
		public Nullable<global::System.Decimal> Troskovi
		{
			get
			{
				return _Troskovi;
			}
			set
			{
				ReportPropertyChanging("Troskovi");
				// Listeners receive this string as the property name, so it must stay identical to
				// the property's name.
				_Troskovi = StructuralObject.SetValidValue(value, "Troskovi");
				ReportPropertyChanged("Troskovi");
			}
		}
		private Nullable<global::System.Decimal> _Troskovi;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> razlika
		{
			get
			{
				return _razlika;
			}
			set
			{
				ReportPropertyChanging("razlika");
				// The name passed to both reports keeps the lowercase "razlika" to match the
				// property exactly; a different spelling would send listeners a name no property
				// has.
				_razlika = StructuralObject.SetValidValue(value, "razlika");
				ReportPropertyChanged("razlika");
			}
		}
		private Nullable<global::System.Decimal> _razlika;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> SumaTroskova
		{
			get
			{
				return _SumaTroskova;
			}
			set
			{
				ReportPropertyChanging("SumaTroskova");
				// SumaTroskova is written independently of the other amounts, and nothing in this
				// type keeps it equal to any total of them.
				_SumaTroskova = StructuralObject.SetValidValue(value, "SumaTroskova");
				ReportPropertyChanged("SumaTroskova");
			}
		}
		private Nullable<global::System.Decimal> _SumaTroskova;

		#endregion

	}
}
