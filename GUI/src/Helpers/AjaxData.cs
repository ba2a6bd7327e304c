namespace GUI.Helpers
{
    /// <summary>
    /// Answer of the Gantt and Kanban web methods, serialized to JSON: whether the action passed and its message.
    /// </summary>
    public class AjaxData
    {
        public bool Passed { get; set; }

        public string Message { get; set; }
    }
}
