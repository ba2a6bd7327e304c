/*
 * Two message enums, each declaring one explicitly numbered value.
 */
namespace Utilities.Enums
{
    public enum MessageType
    {
        Normal = 1
    }

    public enum MessagePriority
    {
        High = 2
    }
}
