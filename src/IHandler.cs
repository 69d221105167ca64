/// <summary>
/// A player's handler (controller) of one part of the game: it keeps the data that its Action hands it.
/// </summary>
public interface IHandler
{
    HandlerType GetHanderType();
    void Init(Player oPlayer);
    /// <summary>true once the handler has its first data</summary>
    bool IsEnd();
}
