/*
 * Checks lobby-wide services, each in its own test: the global event queue, the localisation
 * tables and their sound clips, the background music's reaction to a game's effect source, and the
 * load, hide and reload cycle of a UI window. Each test resets the engine loop and then drives it
 * frame by frame. Frame captures everything written to the console during one frame, so audio
 * calls can be checked through their "[audio] play" lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// An empty result means nothing was played or logged during that frame.
    /// </summary>
    private static string Frame()
    {
        return ConsoleOutput.Of(() => EngineLoop.RunFrame());
    }

    [Fact]
    public void EventsPostedFromAnyThreadReachTheirHandlersOnTheNextFrameInOrder()
    {
        EngineLoop.Reset();
        GlobalEventNotify notify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
        var seen = new List<string>();
        Action<int, object> room = (id, param) => seen.Add("room " + param);
        notify.AddEventHandler(6, room);
        notify.AddEventHandler(9, (id, param) => seen.Add("game " + param));

        // Events are posted from another thread and the thread is joined, so all four are queued
        // before the check that no handler has run yet.
        var network = new Thread(() =>
        {
            notify.PostEvent(9, "a");
            notify.PostEvent(6, "b");
            // Event 14 has no handler and is dropped; the other three reach their handlers in
            // posting order across both ids.
            notify.PostEvent(14, "nobody listens");
            notify.PostEvent(9, "c");
        });
        network.Start();
        network.Join();
        Assert.Empty(seen);
        EngineLoop.RunFrame();
        Assert.Equal(new[] { "game a", "room b", "game c" }, seen);

        // Removal is given the same delegate instance that was added, which is why the room
        // handler was kept in a variable.
        notify.RemoveEventHandler(6, room);
        notify.PostEvent(6, "d");
        EngineLoop.RunFrame();
        // The count stays at 3 because event 6 no longer has a handler.
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void EveryKeyHasATextAndEveryVoiceAClipInTheDataFiles()
    {
        EngineLoop.Reset();
        LocManager loc = LocManager.GetInstance();
        Assert.Equal("Notice", loc.GetText(TextForKey.KEY_NOTICE_TITLE));
        Assert.Equal("Scale: {CHIPS} chip = {CASH} cash", loc.GetGame6Text(Game6TextKey.KEY_GAME6_INFO_SCALE));
        Assert.Equal("{0} pays {1}", loc.GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_VALUE));
        Assert.Equal("sevenpoker_click", loc.GetVoiceByKey(VoiceKey.SevenPoker_CLICK));

        // A lookup that returns the key's own name counts as a missing text, so every enum member
        // must have an entry.
        foreach (TextForKey key in Enum.GetValues<TextForKey>())
        {
            Assert.NotEqual(key.ToString(), loc.GetText(key));
        }
        foreach (Game6TextKey key in Enum.GetValues<Game6TextKey>())
        {
            Assert.NotEqual(key.ToString(), loc.GetGame6Text(key));
        }
        foreach (VoiceKey key in Enum.GetValues<VoiceKey>())
        {
            // Each voice name must match a clip under Sounds in the resource folders.
            Assert.NotNull(Resources.Load<AudioClip>("Sounds/" + loc.GetVoiceByKey(key)));
        }
    }

    [Fact]
    public void BackgroundFollowsTheEffectSourceAndShotsLeaveItAlone()
    {
        EngineLoop.Reset();
        UIGame6Root root = SceneBuilder.Create<UIGame6Root>("game6");
        SceneBuilder.Activate(root.gameObject);
        SoundManager sound = LMMonoSingleton<SoundManager>.GetInstance();
        LocManager loc = LocManager.GetInstance();
        sound.PlayBG(loc.GetVoiceByKey(VoiceKey.SevenPoker_BG), true);

        // No effect is playing: UpdateSound stops the background.
        Frame();
        Assert.True(sound.CheckBG());

        AudioSource effect = root.transform.Find("mEffectAudioSource").GetComponent<AudioSource>();
        effect.clip = Resources.Load<AudioClip>("Sounds/sevenpoker_jippy_loop");
        effect.loop = true;
        // While the looping effect plays, the next frame logs the background starting and CheckBG
        // turns false; the frame after that logs nothing, so the background is not restarted every
        // frame.
        effect.Play();
        Assert.Contains("[audio] play sevenpoker_bg", Frame());
        Assert.False(sound.CheckBG());
        Assert.Equal("", Frame());

        effect.Stop();
        Frame();
        Assert.True(sound.CheckBG());
        // PlayShot logs its clip but leaves CheckBG as it was.
        string output = ConsoleOutput.Of(() => sound.PlayShot(loc.GetVoiceByKey(VoiceKey.SevenPoker_GAME_WIN)));
        Assert.Equal("[audio] play sevenpoker_game_win", output.Trim());
        Assert.True(sound.CheckBG());
    }

    [Fact]
    public void AWindowIsLoadedOnceThenHiddenAndShownAgain()
    {
        EngineLoop.Reset();
        LobbyWindows.Register();
        // The first call loads the registered window; the second returns the same object instead
        // of making another.
        GameObject page = UIBase.SetVisible(UIBase.UI_TAKE_COIN_PAGE, false);
        Assert.Same(page, UIBase.SetVisible(UIBase.UI_TAKE_COIN_PAGE, false));
        Assert.True(page.activeInHierarchy);

        // A hidden window is gone; it opens afresh. A name with no prefab opens nothing.
        UIBase.HideWindow(UIBase.UI_TAKE_COIN_PAGE);
        EngineLoop.RunFrame();
        // Unity's overloaded == reports a destroyed object as null, so this checks the window was
        // destroyed by the end of the frame.
        Assert.True(page == null);
        GameObject again = UIBase.SetVisible(UIBase.UI_TAKE_COIN_PAGE, false);
        Assert.NotSame(page, again);
        Assert.True(again.activeInHierarchy);
        Assert.Null(UIBase.SetVisible("NoSuchWindow", false));
    }
}
