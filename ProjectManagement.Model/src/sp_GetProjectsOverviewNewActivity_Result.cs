/*
 * Holds one record of the sp_GetProjectsOverviewNewActivity_Result complex type. It combines
 * descriptive strings, a start and an end date, an integer progress value, and the same currency
 * and decimal amounts as the activity-sum record. Every member is nullable, so a
 * default-constructed instance is valid as it stands and no factory method is needed. Writes go
 * through the shared pattern of change-starting report, SetValidValue, then change-done report,
 * and reads return the stored field with no conversion. Each property carries DataMember, so all
 * of them take part in data-contract serialization.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmComplexTypeAttribute(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectsOverviewNewActivity_Result")]
	[Serializable]
	[DataContract(IsReference = true)]
	public class sp_GetProjectsOverviewNewActivity_Result : ComplexObject
	{
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String nomenclature
		{
			// Returns the field as last set or deserialized, and null until then.
			get
			{
				return _nomenclature;
			}
			set
			{
				// The property name passed here keeps the lowercase first letter. It is the exact
				// string change listeners receive, so renaming the property means changing all
				// three occurrences in this setter.
				ReportPropertyChanging("nomenclature");
				// Passing true lets null through. An empty string is also stored as an empty
				// string rather than being turned into null.
				_nomenclature = StructuralObject.SetValidValue(value, true, "nomenclature");
				ReportPropertyChanged("nomenclature");
			}
		}
		private global::System.String _nomenclature;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String Activity
		{
			get
			{
				return _Activity;
			}
			set
			{
				ReportPropertyChanging("Activity");
				_Activity = StructuralObject.SetValidValue(value, true, "Activity");
				ReportPropertyChanged("Activity");
			}
		}
		private global::System.String _Activity;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> activitystartDate
		{
			get
			{
				return _activitystartDate;
			}
			set
			{
				// Nothing ties activitystartDate to activityendDate, so an end date earlier than
				// the start date is stored without complaint.
				ReportPropertyChanging("activitystartDate");
				_activitystartDate = StructuralObject.SetValidValue(value, "activitystartDate");
				ReportPropertyChanged("activitystartDate");
			}
		}
		private Nullable<global::System.DateTime> _activitystartDate;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> activityendDate
		{
			get
			{
				return _activityendDate;
			}
			set
			{
				ReportPropertyChanging("activityendDate");
				// As with the start date, SetValidValue returns the nullable date unchanged, and
				// null means no end date.
				_activityendDate = StructuralObject.SetValidValue(value, "activityendDate");
				ReportPropertyChanged("activityendDate");
			}
		}
		private Nullable<global::System.DateTime> _activityendDate;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Int32> progress
		{
			get
			{
				return _progress;
			}
			set
			{
				ReportPropertyChanging("progress");
				// progress accepts any Int32, negative values included, or null. No range is
				// enforced here, so callers that expect a bounded value must check it themselves.
				_progress = StructuralObject.SetValidValue(value, "progress");
				ReportPropertyChanged("progress");
			}
		}
		private Nullable<global::System.Int32> _progress;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String ActivityUsers
		{
			get
			{
				return _ActivityUsers;
			}
			set
			{
				ReportPropertyChanging("ActivityUsers");
				// Null is allowed, as for every string member of this type; the value is kept as a
				// single string.
				_ActivityUsers = StructuralObject.SetValidValue(value, true, "ActivityUsers");
				ReportPropertyChanged("ActivityUsers");
			}
		}
		private global::System.String _ActivityUsers;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> Price
		{
			get
			{
				return _Price;
			}
			set
			{
				ReportPropertyChanging("Price");
				// Price is stored without reference to Currency. A change to either one leaves the
				// other as it was.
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
				// Passing true lets a null Currency coexist with non-null amounts.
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
				// TimeCosts, like the other decimal amounts, goes through SetValidValue unchanged.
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
				// The report name keeps the lowercase "razlika" to match the property exactly,
				// because listeners receive this string as the name of the changed member.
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
				// SumaTroskova is not derived from Troskovi, ResourceCost or TimeCosts. Setting
				// those leaves it unchanged, so whoever fills the record must set it separately.
				_SumaTroskova = StructuralObject.SetValidValue(value, "SumaTroskova");
				ReportPropertyChanged("SumaTroskova");
			}
		}
		private Nullable<global::System.Decimal> _SumaTroskova;

		#endregion

	}
}
