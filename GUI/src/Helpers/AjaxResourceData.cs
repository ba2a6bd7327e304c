namespace GUI.Helpers
{
    /// <summary>
    /// Answer of ResourceExchangeService.GetCostValue: a resource's value, its cost and its value name.
    /// </summary>
    public class AjaxResourceData
    {
        public string Value { get; set; }

        public double Cost { get; set; }

        public string ValueNamed { get; set; }
    }
}
