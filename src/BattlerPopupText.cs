/*
 * Lets a Battler show floating text: on Awake it sets itself as the Battler's popup, and each
 * CreateOneShotPopup call spawns a copy of the popup prefab at the start point and passes the
 * text, target and the inspector's color, lifetime, size and speed to that copy's PopupText.
 */
using UnityEngine;

public class BattlerPopupText : MonoBehaviour, IBattlerPopupText
{
    public Transform popupStartPosition;
    public Transform popupTarget;
    public GameObject popupObject;
    public Color color;
    public float lifetime;
    public float size;
    public float speed;

    private Battler owner;



    #region Life Cycle
    // Automatically register with Battler
    private void Awake()
    {
        RegisterBattler();
    }

    private void RegisterBattler()
    {
        owner = GetComponent<Battler>();

        owner.popup = this;
    }
    #endregion

    #region Popup Functions
    public void CreateOneShotPopup(string text)
    {
        GameObject popup = Instantiate<GameObject>(popupObject, popupStartPosition.position, Quaternion.identity);

        PopupText pt = popup.GetComponent<PopupText>();

        pt.Create(text, popupTarget, color, lifetime, size, speed, "");

        // If original object is destroyed, destroy all popups
        popup.transform.parent = popupTarget;
    }
    #endregion
}
