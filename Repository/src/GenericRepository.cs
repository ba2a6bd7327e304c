/*
 * Provides generic create, read, update and soft-delete operations over the Entity Framework
 * ObjectContext ProjectManagementEntities, for any EntityObject type. Each method opens its own
 * context and disposes it before returning, so returned entities are detached. Save and Update
 * reload the stored row by key, attach it, and copy the caller's values onto it. Delete and
 * Deactivate set DeactivationDate instead of removing rows. The GetAll variants load a whole
 * entity set and then filter in memory on that date.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Design.PluralizationServices;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Repository.Helpers;

namespace Repository
{
    public class GenericRepository<T> where T : EntityObject
    {
        /// <summary>
        /// English-culture pluralizer; GetEntityName uses it only for type names that do not end in
        /// "s".
        /// </summary>
        readonly PluralizationService _pluralizer = PluralizationService.CreateService(new System.Globalization.CultureInfo("en"));

        /// <summary>
        /// Set per instance by the constructor; Save reads it when stamping CreatedBy.
        /// </summary>
        private User loggedUser;

        /// <summary>
        /// Keeps the user whose Id Save writes into CreatedBy on new entities. With the
        /// parameterless constructor the field stays null and Save leaves CreatedBy as the caller
        /// set it.
        /// </summary>
        public GenericRepository(User user)
        {
            loggedUser = user;
        }
        public GenericRepository()
        {

        }

        public T GetById(long id)
        {
            // Evaluated before the id check, so a type without exactly one key property throws
            // even for id 0.
            var keyName = GetKeyName<T>();

            // Ids of zero or below return null without opening a context.
            if (id <= 0)
            {
                return default(T);
            }

            using (ProjectManagementEntities context = new ProjectManagementEntities())
            {
                // Builds a key from container name, pluralized set name, key property and id. For
                // example, type Task with key Id and id 3 gives set "<container>.Tasks", key Id =
                // 3. GetObjectByKey throws ObjectNotFoundException when no row matches.
                var entityKey = new EntityKey(GetEntityName<T>(context.DefaultContainerName), keyName, id);

                return context
                  .GetObjectByKey(entityKey) as T;
            }
        }


        /// <summary>
        /// An entity with a null EntityKey counts as new; any other entity is treated as an update
        /// of its stored row.
        /// </summary>
        public bool Save(T entity)
        {
            using (var context = new ProjectManagementEntities())
            {
                var objContext = context.CreateObjectSet<T>();

                //should be new entity
                if (entity.EntityKey == null)
                {
                    // Stamps the logged user where one was set; without one, the caller's CreatedBy stays.
                    if (entity is IDomainObject)
                    {
                        ((IDomainObject)entity).CreatedBy = loggedUser?.Id ?? ((IDomainObject)entity).CreatedBy;
                        ((IDomainObject)entity).DateCreated = DateTime.Now;
                    }

                    objContext.AddObject(entity);
                }
                else
                {
                    //should be updated
                    context.Attach((T)context.GetObjectByKey(entity.EntityKey));
                    // The stored row is attached first so that ApplyCurrentValues has a tracked
                    // object to copy the caller's scalar values onto. Only changed values are then
                    // saved.
                    objContext.ApplyCurrentValues(entity);
                }

                context.SaveChanges();
            }

            // Always returns true. Any failure surfaces as an exception from SaveChanges or the
            // key lookup.
            return true;
        }


        /// <summary>
        /// Follows the update branch of Save, but reports any failure, including a missing row, as
        /// false instead of throwing.
        /// </summary>
        public bool Update(T entity)
        {
            using (var context = new ProjectManagementEntities())
            {
                try
                {
                    var objContext = context.CreateObjectSet<T>();
                    context.Attach((T)context.GetObjectByKey(entity.EntityKey));
                    objContext.ApplyCurrentValues(entity);
                    context.SaveChanges();
                }
                catch (Exception e)
                {

                    // Exceptions are swallowed here and the method returns false.
                    e.ToString();
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// TEntity is not used; entities without a permanent key are added, others are attached
        /// as modified.
        /// </summary>
        public static void SaveOrUpdate<TEntity>(T entity)
            where TEntity : class
        {
            ObjectStateEntry entry = null;

            using (var context = new ProjectManagementEntities())
            {
                context.ObjectStateManager.TryGetObjectStateEntry(entity, out entry);

                var objContext = context.CreateObjectSet<T>();

                // A missing or temporary key means the entity was never stored, so it is added.
                // Otherwise it is attached and marked Modified, which writes every scalar column
                // rather than only changed ones.
                if (entity.EntityKey == null || entity.EntityKey.IsTemporary)
                {
                    objContext.AddObject(entity);
                }
                else
                {
                    objContext.Attach(entity);
                    context.ObjectStateManager.ChangeObjectState(entity, EntityState.Modified);
                }

                context.SaveChanges();
            }
        }

        public void Delete(long id)
        {
            using (new ProjectManagementEntities())
            {
                // GetById loads the entity in its own context. Save then sees its permanent key
                // and takes the update path.
                var obj = GetById(id);

                // Rows that are not IDomainObject, or ids that GetById returns null for, are left
                // untouched.
                if (obj != null && obj is IDomainObject)
                {
                    ((IDomainObject)obj).DeactivationDate = DateTime.Now;

                    Save(obj);
                }
            }
        }

        public void Deactivate(long id)
        {
            using (ProjectManagementEntities context = new ProjectManagementEntities())
            {
                var entity = GetById(id);

                if(entity != null)
                {
                   ((IDomainObject)entity).DeactivationDate = DateTime.Now;
                }

                // The entity is detached, since GetById's context is already disposed, so it is
                // attached here and marked Modified to write DeactivationDate.
                context.Attach(entity);
                context.ObjectStateManager.ChangeObjectState(entity, EntityState.Modified);
                context.SaveChanges();
            }
        }

        public List<T> GetAll()
        {
            // Includes deactivated rows by default; GetAllActive is the filtered form.
            return GetAll(true);
        }

        public List<T> GetAll(bool fetchDeactivated)
        {
            using (var context = new ProjectManagementEntities())
            {
                // The whole entity set is materialised before filtering, so filtering costs a full
                // table read.
                var retEntities = context.CreateObjectSet<T>().ToList();
                if (!fetchDeactivated)
                {
                    // With fetchDeactivated false, entities that are not IDomainObject are dropped
                    // along with deactivated ones.
                    return retEntities
                      .Where(obj => obj is IDomainObject && ((IDomainObject)obj).DeactivationDate == null)
                      .ToList();
                }
                else
                {
                    return retEntities;
                }
            }
        }

        public List<T> GetAllSystem(bool fetchDeactivated)
        {
            using (var context = new ProjectManagementEntities())
            {
                var retEntities = context.CreateObjectSet<T>().ToList();
                if (!fetchDeactivated)
                {
                    // Keeps only active rows whose Id is 2 or 7. With fetchDeactivated true, every
                    // row is returned with no id filter.
                    return retEntities
                      .Where(obj => (obj is IDomainObject && ((IDomainObject)obj).DeactivationDate == null)
                      && (((IDomainObject)obj).Id == 2 || ((IDomainObject)obj).Id == 7)
                      )
                      .ToList();

                }
                else
                {
                    return retEntities;
                }
            }
        }

        public List<T> GetAllSystemAdmin(bool fetchDeactivated)
        {
            using (ProjectManagementEntities context = new ProjectManagementEntities())
            {
                var retEntities = context.CreateObjectSet<T>().ToList();
                if (!fetchDeactivated)
                {
                    // Keeps only the active row whose Id equals FoldersMessage.Inbox, which is 1.
                    // With fetchDeactivated true, all rows come back unfiltered.
                    return retEntities
                      .Where(obj => (obj is IDomainObject && ((IDomainObject)obj).DeactivationDate == null)
                      && (((IDomainObject)obj).Id == (long)Enumerators.FoldersMessage.Inbox)
                      )
                      .ToList();
                }
                return retEntities;
            }
        }

        public List<T> GetAll(bool fetchDeactivated, Expression<Func<T, object>> subSelector)
        {
            using (var context = new ProjectManagementEntities())
            {
                // Passes subSelector to Include before loading, so the related data it selects
                // comes back with each entity.
                var retEntities = context.CreateObjectSet<T>().Include(subSelector).ToList();

                if (!fetchDeactivated)
                {
                    return retEntities
                      .Where(obj => obj is IDomainObject && ((IDomainObject)obj).DeactivationDate == null)
                      .ToList();
                }
                else
                {
                    return retEntities;
                }
            }
        }

        public List<T> GetAllActive()
        {
            return GetAll(false);
        }

        #region Helpers

        string GetEntityName<TEntity>(string defaultContainerName) where TEntity : class
        {
            // Names ending in "s" get "es" appended, e.g. Status becomes "<container>.Statuses";
            // others use the pluralizer, e.g. Task becomes "<container>.Tasks".
            return typeof(TEntity).Name.EndsWith("s") ? string.Format("{0}.{1}", defaultContainerName, typeof(TEntity).Name + "es") : string.Format("{0}.{1}", defaultContainerName, _pluralizer.Pluralize(typeof(TEntity).Name));
        }

        private static string GetKeyName<T>() where T : EntityObject
        {
            // Picks the public property whose EdmScalarPropertyAttribute marks it as the entity
            // key. Single throws when there is no key property or there are several, as with a
            // composite key.
            return (from prop in typeof(T).GetProperties() let attrib = Attribute.GetCustomAttribute(prop, typeof(EdmScalarPropertyAttribute)) as EdmScalarPropertyAttribute where attrib != null && attrib.EntityKeyProperty select prop.Name).Single();
        }

        #endregion
    }
}
