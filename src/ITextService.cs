/*
 * Contract for text lookup where a text code plus a TextFileName yields a string or a Newtonsoft
 * JObject, under a current Language that can be swapped.
 */
using Newtonsoft.Json.Linq;

public interface ITextService
{
    void SwapLanguage(Language newLanguage);
    string FetchTextLine(string textCode, TextFileName filename);
    JObject FetchJobject(string textCode, TextFileName filename);
    Language GetCurrentLanguage();
}
public enum Language
{
    None,
    English,
}
public enum TextFileName
{
    None,

    Rambler = 1,

    MissionBlurbs = 11,

    OptionsMenu = 12,

    TutorialScript = 21,

    BattleQuips = 22,

    BattleWarnings = 23,
}
