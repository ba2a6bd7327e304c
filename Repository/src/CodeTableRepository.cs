/*
 * Reads and saves rows of small code tables, namely project priorities, kanban colors and
 * languages, through one context per instance. Both save methods follow one pattern: a positive Id
 * updates Code and Name on the stored row, or returns false if that row is missing, and any other
 * Id inserts the object with DateCreated set to now and CreatedBy set to 1. Every successful save
 * calls SaveChanges at once. A null argument throws instead of returning.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Transactions;

namespace Repository
{
    public class CodeTableRepository
    {
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        public List<ProjectPriority> GetAllProjectPriorities()
        {
            return entities.ProjectPriorities.ToList();
        }

        public List<KanbanColor> GetAllKanbanColors()
        {
            return entities.KanbanColors.ToList();
        }

        public ProjectPriority GetById(long id)
        {
            // Returns null when no priority has the id.
            return entities.ProjectPriorities.Where(u => u.Id == id).FirstOrDefault();
        }

        public KanbanColor GetColorById(long id)
        {
            return entities.KanbanColors.Where(u => u.Id == id).FirstOrDefault();
        }

        public bool SaveProjectPriority(ProjectPriority priority)
        {
            if (priority != null)
            {
                // An Id of zero or below marks a new priority.
                if (priority.Id > 0)
                {
                    var found = entities.ProjectPriorities.FirstOrDefault(p => p.Id == priority.Id);
                    if (found != null)
                    {
                        // Only Code and Name are copied; other values on the passed object are not
                        // stored.
                        found.Code = priority.Code;
                        found.Name = priority.Name;

                        entities.SaveChanges();
                        return true;
                    }
                    else return false;
                }
                else
                {
                    priority.DateCreated = DateTime.Now;
                    // Every inserted priority records 1 as its creator.
                    priority.CreatedBy = 1;
                    entities.ProjectPriorities.AddObject(priority);
                    entities.SaveChanges();
                    return true;
                }
            }
            else
            {
                throw new NullReferenceException("Priority is null on save.");
            }
        }


        public bool SaveKanbanColor(KanbanColor color)
        {
            if (color != null)
            {
                // An Id of zero or below marks a new color.
                if (color.Id > 0)
                {
                    var found = entities.KanbanColors.FirstOrDefault(p => p.Id == color.Id);
                    if (found != null)
                    {
                        // Only Code and Name are copied to the stored color.
                        found.Code = color.Code;
                        found.Name = color.Name;

                        entities.SaveChanges();
                        return true;
                    }
                    else return false;
                }
                else
                {
                    color.DateCreated = DateTime.Now;
                    color.CreatedBy = 1;
                    entities.KanbanColors.AddObject(color);
                    entities.SaveChanges();
                    return true;
                }
            }
            else
            {
                throw new NullReferenceException("Priority is null on save.");
            }
        }

        public List<Language> GetAllLanguages()
        {
            // Returns every language row, unfiltered.
            return entities.Languages.ToList();
        }
    }
}
