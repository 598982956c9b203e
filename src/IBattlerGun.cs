/// <summary>
/// Gives a battler gun a single parameterless Fire call.
/// </summary>
public interface IBattlerGun
{
    void Fire();
}
