/*
 * Stores saved values in three dictionaries of bools, ints and floats keyed by Savekey. Setters
 * insert a missing key or overwrite an existing one, and getters fall back to false or 0 when a
 * key is absent. A static service locator exposes the shared music, camera, input, sound, scene,
 * transition, time, save, text, coordinate, level and status services as settable static
 * properties.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class SaveData
{
    public Dictionary<Savekey, bool> bools;
    public Dictionary<Savekey, int> ints;
    public Dictionary<Savekey, float> floats;
    public SaveData()
    {
        bools = new Dictionary<Savekey, bool>();
        ints = new Dictionary<Savekey, int>();
        floats = new Dictionary<Savekey, float>();
    }

    /// <summary>
    /// The key is added on its first write and overwritten after that, so each key holds one bool;
    /// the int and float setters below follow the same rule.
    /// </summary>
    public void SetBool(Savekey newKey, bool newVal)
    {
        if (bools.ContainsKey(newKey))
        {
            bools[newKey] = newVal;
        }
        else
        {
            bools.Add(newKey, newVal);
        }
    }

    public void SetInt(Savekey newKey, int newVal)
    {
        if (ints.ContainsKey(newKey))
        {
            ints[newKey] = newVal;
        }
        else
        {
            ints.Add(newKey, newVal);
        }
    }

    public void SetFloat(Savekey newKey, float newVal)
    {
        if (floats.ContainsKey(newKey))
        {
            floats[newKey] = newVal;
        }
        else
        {
            floats.Add(newKey, newVal);
        }
    }



    /// <summary>
    /// All three maps are checked, so a key counts as existing if any one of them holds it.
    /// </summary>
    public bool DoesSavekeyExist(Savekey key)
    {

        if (bools.ContainsKey(key))
        {
            return true;
        }
        if (ints.ContainsKey(key))
        {
            return true;
        }
        if (floats.ContainsKey(key))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A missing key returns false here and 0 in GetInt and GetFloat, so only DoesSavekeyExist can
    /// tell an unset key from a stored default.
    /// </summary>
    public bool GetBool(Savekey key)
    {
        if (bools.ContainsKey(key))
        {
            return bools[key];
        }

        return false;
    }

    public int GetInt(Savekey key)
    {
        if (ints.ContainsKey(key))
        {
            return ints[key];
        }

        return 0;
    }

    public float GetFloat(Savekey key)
    {
        if (floats.ContainsKey(key))
        {
            return floats[key];
        }

        return 0;
    }
}

/// <summary>
/// SERVICE LOCATOR
/// </summary>
public static class ServiceLocator
{
    /// <summary>
    /// ACCESSORS
    /// Properties: ---Get Set---
    /// </summary>

    public static IMusicService    Music     { get; set; }
    /// <summary>
    /// Each property is a static slot that stays null until some code assigns an implementation,
    /// and every reader shares that one instance.
    /// </summary>
    public static ICameraService   Camera    { get; set; }
    public static IInputService    Input     { get; set; }
    public static ISoundService    Sound     { get; set; }
    public static ISceneService    Scene     { get; set; }
    public static ITransitionService Transition { get; set; }
    public static ITimeService     Time      { get; set; }
    public static ISaveService     Save      { get; set; }
    public static ITextService     Text      { get; set; }
    public static ICoordinateService Coordinate { get; set; }
    public static ILevelService    Level     { get; set; }
    public static IStatusService Status { get; set; }

}
