public partial class GuankaSceneInfo
{
    /// <summary>
    /// 章节宝箱状态
    /// </summary>
    public enum SceneBoxState : byte
    {
        /// <summary>
        /// Byte-backed, so each state is stored as 0, 1 or 2.
        /// </summary>
        BOX_NOT_GET = 0,
        BOX_CAN_GET = 1,
        BOX_HAS_GET = 2,
    }
}
