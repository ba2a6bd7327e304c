namespace GUI.Helpers
{
    /// <summary>
    /// Answer of the list and update pages' web methods, serialized to JSON: whether the action passed and its message.
    /// </summary>
    public class AjaxInfo
    {
        public bool Passed { get; set; }

        public string Message { get; set; }
    }
}
