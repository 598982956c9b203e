/// <summary>
/// Creates one-shot popup text for a battler from a string.
/// </summary>
public interface IBattlerPopupText
{
    void CreateOneShotPopup(string text);
}
