using System;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// Entity with an Int64 key and the audit columns. GenericRepository stamps CreatedBy/DateCreated on insert,
    /// soft-deletes through DeactivationDate and keeps only implementers when deactivated rows are not wanted.
    /// </summary>
    public interface IDomainObject
    {
        long Id { get; }
        long CreatedBy { get; set; }
        DateTime DateCreated { get; set; }
        DateTime? DeactivationDate { get; set; }
    }
}

namespace ProjectManagement.Model.Common
{
    /// <summary>
    /// The same contract under the name the ProjectManagement designer file uses, so that its entities are
    /// also <see cref="ProjectManagement.Model.EntityDataModel.IDomainObject"/>.
    /// </summary>
    public interface IDomainObject : ProjectManagement.Model.EntityDataModel.IDomainObject
    {
    }
}
