/// <summary>
/// 巅峰对决面板（两支舰队）
/// </summary>
public class PeakArenaPanel : ArenaPanel
{
    static PeakArenaPanel instance;

    /// <summary>
    /// The "new" modifier hides ArenaPanel.GetInstance. It returns the panel registered by
    /// SetInstance, or null before that.
    /// </summary>
    public new static PeakArenaPanel GetInstance()
    {
        return instance;
    }

    protected override void SetInstance()
    {
        instance = this;
    }
}
