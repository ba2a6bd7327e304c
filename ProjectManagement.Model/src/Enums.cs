namespace ProjectManagement.Model.EntityDataModel
{
    public enum NotificationTypes
    {
        Notification = 1
    }

    public enum ActivityStatus
    {
        Canceled = 0
    }

    /// <summary>Role ids: 1 system administrator, 4 member who may only view.</summary>
    public enum UserRoleType
    {
        Administrator = 1,
        Consultant = 4
    }

    /// <summary>Role ids: 4 member who may only view, 7 external user.</summary>
    public enum BrineViaRoles
    {
        Viewer = 4,
        Guest = 7
    }

    public partial class User
    {
        /// <summary>Role ids as ProblemUsers reads them, like its sibling pages: 1 system administrator, 4 the role of
        /// a non-member, 7 external user.</summary>
        public enum UserRoles
        {
            SuperAdministrator = 1,
            Manager = 4,
            Viewer = 7
        }
    }

    /// <summary>Role id 7: external user, kept off projects he is not on.</summary>
    public enum EnumUserType
    {
        TeamMember = 7
    }

    public static class BaseEnum
    {
        /// <summary>Role ids: 1 system administrator, 4 member who may only view.</summary>
        public enum RoleType
        {
            ApplicationAdministrator = 1,
            Guest = 4
        }
    }

    /// <summary>Role ids: 1 system administrator, 2 project manager, 4 member (guest of a project).</summary>
    public enum Roles
    {
        Admin = 1,
        Manager = 2,
        Guest = 4
    }

    /// <summary>Role id 7: external user, kept off projects he is not on.</summary>
    public enum RoleEnum
    {
        Konkurenca = 7
    }

    /// <summary>Message.Type of a notification.</summary>
    public enum MessageType
    {
        Comment = 1,
        ActivityMessage = 1,
        Info = 1,
        Task = 1,
        Notification = 1
    }

    /// <summary>Message.Type and Message.MessagePriority of the notice that a risk or an issue was deleted.</summary>
    public enum MessageTypeEnum
    {
        Notification = 1
    }

    public enum MessagePriorityEnum
    {
        Medium = 2
    }

    /// <summary>Message.Type of a project notice.</summary>
    public enum MessageTypes
    {
        Project = 1,
        Normal = 1
    }

    /// <summary>Message.MessagePriority, as the other notices of an activity write it.</summary>
    public enum MessagePriorityTypes
    {
        High = 2
    }

    /// <summary>Message.Type of a notice of a milestone's users.</summary>
    public enum EnumMessageTypes
    {
        Activity = 1
    }

    /// <summary>Message.Type and Message.MessagePriority of the notice of a deleted expense.</summary>
    public enum MessageConstants
    {
        PROJECT_EXPENSES = 1,
        HIGH_PRIORITY = 1
    }

    /// <summary>Message.MessagePriority of the notice of a saved expense.</summary>
    public enum MessagesPriority
    {
        Medium = 2
    }

    public static class EnumHelper
    {
        /// <summary>Message.Type of a notification.</summary>
        public enum MessageGlobalType
        {
            Notification = 1
        }

        public enum MessagePriority
        {
            Normal = 2
        }
    }

    /// <summary>Message.MessagePriority of the notices of an activity on the Gantt chart and the Kanban board, a change or a risk.</summary>
    public enum MessagePriority
    {
        Normal = 2,
        Priority = 2,
        Medium = 2
    }

    /// <summary>Role ids as the Gantt pop-ups read them: 1 system administrator, 4 member who may only view, 7 external user.</summary>
    public enum UserRoles
    {
        Administrator = 1,
        Guest = 4,
        Private = 7
    }

    public static class Enums
    {
        /// <summary>Ids of the EnumPriority rows.</summary>
        public enum PriorityIDs
        {
            High = 1,
            Low = 2,
            Normal = 3
        }

        public enum MessageType
        {
            Reminder = 1
        }

        public enum MessagePriority
        {
            High = 1,
            Medium = 2
        }
    }
}

namespace ProjectManagement.Model.Enums
{
    public static class Enums
    {
        /// <summary>Role ids: 1 system administrator, 7 external user.</summary>
        public enum UserRoles
        {
            Admin = 1,
            Client = 7
        }

        public enum MessageTypes
        {
            ToDo = 1
        }

        public enum MessagePriorities
        {
            Normal = 2
        }
    }
}

namespace ProjectManagement.Model.Constants
{
    /// <summary>Role ids: 1 system administrator, 4 member, 7 external user.</summary>
    public enum ERole
    {
        Admin = 1,
        User = 4,
        ExternalUser = 7
    }

    public enum EMessageType
    {
        Activity = 1
    }

    public enum EMessagePriority
    {
        Medium = 2
    }

    /// <summary>Role ids within a project (UserProject.RoleId).</summary>
    public enum RoleProjectIDs
    {
        SUPERADMIN = 1
    }
}
