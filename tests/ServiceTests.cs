/*
 * Checks the services behind ServiceLocator one at a time. These are sound volume, music playback
 * and fades, input read through Sinput with blocking and modes, the kept party and money, typed
 * values in SaveData, and a multiplayer spawner. Most tests boot a real scene through Play. The
 * SaveData and spawner tests build their objects directly, the spawner one on a host reset with
 * Host.Reset alone.
 */
using System.Linq;
using SinputSystems;
using SinputSystems.Examples;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void ClassSelectHighlightPlaysItsSoundAtTheBaseVolume()
    {
        Play.ToClassSelect();
        AudioSource sound = Play.Find<AudioSource>("Sound");
        // Set just before the press, so the one-shot the press causes carries the new base volume
        // of 0.5.
        ServiceLocator.Sound.SetBaseVolume(0.5f);

        Play.Press(KeyCode.RightArrow);

        Assert.Equal(("Highlight", 0.5f), (sound.oneShots.Last().clip.name, sound.oneShots.Last().volume));
        // The title's jingle, played earlier, is still in the list of one-shots.
        Assert.Contains(sound.oneShots, s => s.clip.name == "TitleJingle");
    }

    [Fact]
    public void MusicPlaysByNameGoesOnFadesSwapsAndStops()
    {
        Play.Start("Preloader");
        Play.Wait(2.2f);
        AudioSource music = Play.Find<AudioSource>("Music");
        IMusicService service = ServiceLocator.Music;
        Assert.True(music.isPlaying && music.clip.name == "TitleTheme");

        float position = music.time;
        // Playing the track that is already playing keeps its position instead of restarting.
        service.Play("TitleTheme");
        Assert.Equal(position, music.time);
        service.SwapTrackAtSameTimestamp("BossTheme");
        Assert.Equal(("BossTheme", position), (music.clip.name, music.time));
        // With these arguments the same track restarts from 0.
        service.Play("BossTheme", 0, true);
        Assert.Equal(0f, music.time);

        service.Pause(0.5f);
        Play.Wait(0.25f);
        // Halfway through the 0.5 s fade the volume is about 0.5, and once the fade ends the music
        // stops.
        Assert.Equal(0.5f, music.volume, 1);
        Play.Wait(0.3f);
        Assert.False(music.isPlaying);
        service.Unpause(0.5f);
        Play.Wait(0.55f);
        // Unpause fades back to full volume over its 0.5 s.
        Assert.True(music.isPlaying && music.volume == 1f);
        service.ToggleMute();
        Assert.True(music.mute);
        service.Stop();
        Assert.False(music.isPlaying);
        // Stop also clears the current track name to an empty string.
        Assert.Equal("", service.GetCurrentTrack());
    }

    [Fact]
    public void InputAnswersThroughSinputUnlessBlockedOrDisabled()
    {
        Play.Start("Preloader");
        Host.Step();
        IInputService input = ServiceLocator.Input;

        Host.SetKeys(KeyCode.UpArrow);
        Host.Step();
        // The first frame the key is held reads as DOWN.
        Assert.Equal(ButtonAction.DOWN, input.GetButtonAction("Up"));
        input.BlockInputs(0.5f);
        // 20 frames falls within the 0.5 s block (30 frames), so the held key reads as not
        // pressed. After 35 frames it reads HELD, not DOWN, because the key never lifted.
        Host.Step(20);
        Assert.False(input.GetButton("Up"));
        Assert.Equal(ButtonAction.NOTHING, input.GetButtonAction("Up"));
        Host.Step(15);
        Assert.Equal(ButtonAction.HELD, input.GetButtonAction("Up", InputDeviceSlot.keyboard));

        input.DisableInput();
        Host.Step();
        Assert.False(input.GetButton("Up"));
        // Menu mode makes the button readable again after DisableInput.
        input.SetInputMode(InputMode.Menu);
        Assert.True(input.GetButton("Up"));
        Host.SetKeys();
        Host.Step();
        Assert.Equal(ButtonAction.UP, input.GetButtonAction("Up"));

        Host.SetMouse(new Vector3(10, 10), Vector2.zero);
        Host.SetKeys(KeyCode.Mouse0);
        Host.Step();
        Host.SetMouse(new Vector3(40, 10), new Vector2(0, 1));
        Host.SetKeys();
        Host.Step();
        input.SetMouseSensitivity(2f);
        // The mouse moved from x 10 to 40 with the button down, which is 30 units. The sensitivity
        // of 2, though set afterwards, still doubles this to 60 and the scroll of 1 to 2.
        Assert.Equal(new Vector2(60, 0), input.GetAnySwipe());
        Assert.Equal(new Vector2(0, 2), input.GetMouseScroll());
    }

    [Fact]
    public void StatusKeepsThePartyAndMoney()
    {
        Play.EmptyForest();
        IStatusService status = ServiceLocator.Status;
        var heroes = Play.Heroes();

        status.SetMoney(10);
        // Money can go below zero: 10 − 15 gives −5, and the new total is returned.
        Assert.Equal(-5, status.AddMoney(-15));

        // The kept party is the one that the next level spawns: the hurt Wizard leads, the second
        // place stays empty and the Barbarian takes the third.
        heroes[1].hp.TakeDamage(2);
        status.SetPlayerStatusManually(heroes[1], null, heroes[0], 7);
        ServiceLocator.Level.LoadLevel(LevelName.Forest1);
        Play.Wait(1.2f);

        var party = Play.Heroes();
        Assert.Equal(new[] { HeroClass.Wizard, HeroClass.Barbarian }, party.ConvertAll(h => h.heroClass));
        // The Wizard's 6 hp less 2 leaves 4, and the Barbarian keeps its 9.
        Assert.Equal(new[] { 4, 9 }, party.ConvertAll(h => h.hp.GetCurrentHp()));
        // The Barbarian, kept in the third place, spawns two units below the leader.
        Assert.Equal(party[0].transform.position + Vector3.down * 2, party[1].transform.position);
    }

    [Fact]
    public void SaveDataKeepsTypedValuesByKey()
    {
        SaveData data = new SaveData();
        // A new SaveData answers false, 0 and 0f for keys never set, and reports them as absent.
        Assert.False(data.GetBool(Savekey.GameComplete));
        Assert.Equal(0, data.GetInt(Savekey.GameComplete));
        Assert.False(data.DoesSavekeyExist(Savekey.GameComplete));

        data.SetBool(Savekey.GameComplete, true);
        data.SetInt(Savekey.GameComplete, 3);
        data.SetFloat(Savekey.GameComplete, 0.5f);
        data.SetInt(Savekey.GameComplete, 4);

        Assert.True(data.GetBool(Savekey.GameComplete));
        // One key keeps its bool, int and float apart: the float does not replace the int, and the
        // second SetInt replaces 3 with 4.
        Assert.Equal(4, data.GetInt(Savekey.GameComplete));
        Assert.Equal(0.5f, data.GetFloat(Savekey.GameComplete));
        Assert.True(data.DoesSavekeyExist(Savekey.GameComplete));
        Assert.Equal(0f, data.GetFloat(Savekey.MusicVolume));
    }

    [Fact]
    public void MultiplayerSpawnerSpawnsAPlayerBoundToTheSlotThatPressedJoin()
    {
        Host.Reset();
        GameObject prefab = Host.Prefab(() =>
        {
            GameObject player = new GameObject("Player");
            player.AddComponent<MultiplayerPlayer>();
            return player;
        });
        Host.Build(() => new GameObject("Spawner").AddComponent<MultiplayerSpawner>().playerPrefab = prefab);

        // Five frames with no join pressed spawn no player.
        Host.Step(5);
        Assert.Empty(Play.All<MultiplayerPlayer>());
        Play.Press(KeyCode.Return);

        // One Return press spawns exactly one player, bound to the keyboard slot.
        Assert.Equal(InputDeviceSlot.keyboard, Play.All<MultiplayerPlayer>().Single().playerSlot);
    }
}
