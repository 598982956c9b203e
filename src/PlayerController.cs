using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The party: up to three heroes by rank, children of this object, moved and fired from input
/// inside screen bounds that follow the general camera. Kept across scenes with the services.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private enum State
    {
        Idle,
        Active
    }

    [Header("Inputs")]
    public string inputUp;
    public string inputDown;
    public string inputLeft;
    public string inputRight;
    public string inputFire;

    public float speed;

    /// <summary>
    /// One hp bar a rank, Leader first; each holds a ResizingBarSimple or ResizingBarChunked.
    /// </summary>
    public List<GameObject> hpBars;

    private State state;
    /// <summary>
    /// Each hero at its rank's index; a hero that leaves the party keeps its place here for its bar.
    /// </summary>
    private Battler[] heroes = new Battler[3];
    /// <summary>
    /// The heroes still in the party, in rank order, so the first one leads.
    /// </summary>
    private List<Battler> party = new List<Battler>();
    private Vector2 screenMax;
    private Vector2 screenMin;
    private Vector2 scrollOffset;

    #region Party Setup
    public void InitializeHero(HeroRank rank, Battler battler, int hp)
    {
        heroes[(int)rank - 1] = battler;
        party.Clear();
        foreach (Battler hero in heroes)
        {
            if (hero != null)
            {
                party.Add(hero);
            }
        }
        battler.transform.parent = transform;
        battler.hp.SetHp(hp);
    }

    public void ClearHeroes()
    {
        foreach (Battler hero in heroes)
        {
            if (hero != null)
            {
                Destroy(hero.gameObject);
            }
        }
        foreach (GameObject bar in hpBars)
        {
            bar.GetComponent<IResizingBar>().Hide();
        }
        heroes = new Battler[3];
        party.Clear();
    }
    #endregion Party Setup

    #region Movement
    /// <summary>
    /// Places the leader at the start position, the others at their offsets from it, and starts
    /// taking input. The bounds are offsets from the general camera's position.
    /// </summary>
    public void InitializeMovement(Vector3 heroStartingPosition, Vector2 newScreenMax, Vector2 newScreenMin)
    {
        screenMax = newScreenMax;
        screenMin = newScreenMin;
        scrollOffset = Vector2.zero;
        if (party.Count > 0)
        {
            Vector3 leaderPosition = party[0].transform.position;
            foreach (Battler hero in party)
            {
                hero.movement.WarpToPosition(heroStartingPosition + (hero.transform.position - leaderPosition));
            }
        }
        state = State.Active;
    }

    private void Update()
    {
        switch (state)
        {
            case State.Active:
                UpdateActive();
                break;
        }
    }

    private void UpdateActive()
    {
        IInputService input = ServiceLocator.Input;
        Vector2 direction = Vector2.zero;
        if (input.GetButton(inputUp)) direction.y += 1f;
        if (input.GetButton(inputDown)) direction.y -= 1f;
        if (input.GetButton(inputRight)) direction.x += 1f;
        if (input.GetButton(inputLeft)) direction.x -= 1f;

        Vector2 cameraPosition = ServiceLocator.Camera.GetCameraByType(CameraType.General).transform.position;
        Vector2 min = cameraPosition + screenMin;
        Vector2 max = cameraPosition + screenMax;
        Vector2 step = direction.normalized * speed * Time.deltaTime + scrollOffset;
        scrollOffset = Vector2.zero;

        foreach (Battler hero in party.ToArray())
        {
            Vector2 position = hero.transform.position;
            Vector2 target = position + step;
            // A hero left behind the left bound is pushed, and may hop over what holds it.
            bool stuckOnLeft = position.x < min.x;
            target.x = Mathf.Clamp(target.x, min.x, max.x);
            target.y = Mathf.Clamp(target.y, min.y, max.y);
            hero.movement.MoveToPositionFixX(target, stuckOnLeft);
        }

        if (input.GetButtonDownRepeating(inputFire))
        {
            foreach (Battler hero in party.ToArray())
            {
                hero.gun.Fire();
            }
        }
    }

    /// <summary>
    /// The screen moved by offset; the party follows it on its next move.
    /// </summary>
    public void MoveWithScroll(Vector2 offset)
    {
        scrollOffset += offset;
    }
    #endregion Movement

    #region Party Changes
    /// <summary>
    /// The first hero still in the party leads; with none, this object's position.
    /// </summary>
    public Vector3 GetLeaderPosition()
    {
        if (party.Count > 0)
        {
            return party[0].transform.position;
        }
        return transform.position;
    }

    public void RemoveHeroByBattler(Battler battler)
    {
        party.Remove(battler);
        if (party.Count == 0)
        {
            // The status still holds the party that began the level.
            ServiceLocator.Level.RestartLevel();
        }
    }

    /// <summary>
    /// Keeps the party and its hp in the status, stops the music and freezes the party until the
    /// next InitializeMovement.
    /// </summary>
    public void PrepareForLevelChange()
    {
        // Places past the party's end stay null, which the status keeps as empty.
        Battler[] keptHeroes = new Battler[3];
        party.CopyTo(keptHeroes);
        ServiceLocator.Status.SetPlayerStatusManually(keptHeroes[0], keptHeroes[1], keptHeroes[2], ServiceLocator.Status.GetMoney(0));
        ServiceLocator.Music.Stop();
        foreach (Battler hero in party)
        {
            hero.hp.SetImmune(true);
        }
        state = State.Idle;
    }
    #endregion Party Changes

    #region Hp Bars
    public void UpdateUiByBattler(Battler battler, bool dead)
    {
        // A hero cleared from the party has no bar any more.
        int rank = System.Array.IndexOf(heroes, battler);
        if (rank < 0)
        {
            return;
        }

        IResizingBar bar = hpBars[rank].GetComponent<IResizingBar>();
        if (dead)
        {
            bar.Hide();
            return;
        }
        bar.Show();
        bar.SetPercent(battler.hp.GetHpPercent(), false, true);
    }
    #endregion Hp Bars
}
