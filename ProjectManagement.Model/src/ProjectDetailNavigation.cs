/*
 * Adds navigation properties to four entity classes by extending their partial declarations. Each
 * property reads or writes the related entity through the entity's RelationshipManager, naming the
 * relationship and the target role. The same pair of strings also appears in the
 * EdmRelationshipNavigationProperty attribute. Getter and setter share that lookup and hold no
 * state of their own beyond what the relationship manager keeps.
 */
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    // The named rows that a project's target user, location, applicant and budget rows point to (foreign key associations).
    public partial class ProjectProjectUser
    {
        /// <summary>
        /// Kept out of XML and SOAP serialization by XmlIgnore and SoapIgnore, yet included by the
        /// data contract serializer through DataMember.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectUser_ProjectUser", "ProjectUser")]
        public ProjectUser ProjectUser
        {
            // The relationship name passed here is the attribute's namespace and relationship
            // joined with a dot, and the role is the attribute's last argument; if either string
            // stops matching the model, the lookup fails.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectProjectUser_ProjectUser", "ProjectUser").Value; }
            // Assigning sets the related entity on the single-valued reference, and assigning null
            // clears it.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectProjectUser_ProjectUser", "ProjectUser").Value = value; }
        }
    }

    public partial class ProjectProjectLocation
    {
        /// <summary>
        /// Same pattern as ProjectUser above, for the FK_ProjectProjectLocation_ProjectLocation
        /// relationship.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectLocation_ProjectLocation", "ProjectLocation")]
        public ProjectLocation ProjectLocation
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectLocation>("ProjectManagementModel.FK_ProjectProjectLocation_ProjectLocation", "ProjectLocation").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectLocation>("ProjectManagementModel.FK_ProjectProjectLocation_ProjectLocation", "ProjectLocation").Value = value; }
        }
    }

    public partial class ProjectProjectApplied
    {
        /// <summary>
        /// Same pattern, for FK_ProjectProjectApplied_ProjectApplied.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectApplied_ProjectApplied", "ProjectApplied")]
        public ProjectApplied ProjectApplied
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectApplied>("ProjectManagementModel.FK_ProjectProjectApplied_ProjectApplied", "ProjectApplied").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectApplied>("ProjectManagementModel.FK_ProjectProjectApplied_ProjectApplied", "ProjectApplied").Value = value; }
        }
    }

    public partial class ProjectBudget
    {
        /// <summary>
        /// Extends ProjectBudget, whose scalar columns are declared in another partial declaration.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectBudget_OrganizationUnit", "OrganizationUnit")]
        public OrganizationUnit OrganizationUnit
        {
            // Returns whatever entity the reference currently holds.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrganizationUnit>("ProjectManagementModel.FK_ProjectBudget_OrganizationUnit", "OrganizationUnit").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrganizationUnit>("ProjectManagementModel.FK_ProjectBudget_OrganizationUnit", "OrganizationUnit").Value = value; }
        }
        /// <summary>
        /// Second navigation on ProjectBudget; it uses its own relationship,
        /// FK_ProjectBudget_Currency, so it is read and written independently of OrganizationUnit.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectBudget_Currency", "Currency")]
        public Currency Currency
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_ProjectBudget_Currency", "Currency").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_ProjectBudget_Currency", "Currency").Value = value; }
        }
    }
}
