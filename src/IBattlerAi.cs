/// <summary>
/// Declares a paired WakeUp and Sleep call for a battler's AI.
/// </summary>
public interface IBattlerAi
{
    void WakeUp();
    void Sleep();
}
