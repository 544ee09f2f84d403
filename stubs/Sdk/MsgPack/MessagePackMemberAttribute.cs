// Stand-in for MsgPack.Cli's MsgPack.Serialization.MessagePackMemberAttribute: the member-order mark (no serializer).
using System;

namespace MsgPack.Serialization
{
    /// <summary>
    /// Marks a member for MessagePack serialization at the given position.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MessagePackMemberAttribute : Attribute
    {
        /// <summary>
        /// Marks the member at this position.
        /// </summary>
        public MessagePackMemberAttribute(int id)
        {
        }
    }
}
