/*
 * Holds one rolling-banner entry made of an id and its text. Clone returns a new instance with
 * both fields copied.
 */
namespace Data.Models
{
    public class RollingMessage
    {
        /// <summary>
        /// 滚条编号
        /// </summary>
        public ushort id;
        /// <summary>
        /// 滚条内容
        /// </summary>
        public string message;

        public RollingMessage Clone()
        {
            return new RollingMessage()
            {
                id = this.id,
                message = this.message
            };
        }

        public void ReplaceMessage(string str1, uint itemId)
        {
        }
    }
}
