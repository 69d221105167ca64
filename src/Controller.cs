/// <summary>
/// Controller.HandlerType.X: the handler types under the name some panels use.
/// </summary>
public static class Controller
{
    public static class HandlerType
    {
        public const global::HandlerType Notice = global::HandlerType.Notice;
        public const global::HandlerType Backpack = global::HandlerType.Backpack;
        public const global::HandlerType BUILDING = global::HandlerType.BUILDING;
        public const global::HandlerType GUIDE = global::HandlerType.GUIDE;
        public const global::HandlerType Rank = global::HandlerType.Rank;
        public const global::HandlerType LIMIT_ACTIVITY = global::HandlerType.LIMIT_ACTIVITY;
    }
}
