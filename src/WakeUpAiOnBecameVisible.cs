/*
 * Wakes the owner battler's AI each time this renderer comes into view.
 */
using UnityEngine;

public class WakeUpAiOnBecameVisible : MonoBehaviour
{
    public Battler owner;

    public void OnBecameVisible()
    {
        owner.ai.WakeUp();
    }
}
