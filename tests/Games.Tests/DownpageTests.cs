/*
 * Checks a download page that puts a copy of an item's display into one of two slots, m_DisareaTfH
 * or m_DisareaTfV, and shows load progress on sliders and texts for both layouts. Each case resets
 * the engine loop, builds the scene with DownpageScene.Build, drives the static
 * UIDoItemDownPageScp calls and reads the page back through Page(). An item fills its display from
 * its source texts a tenth of a second after it is enabled, so cases that check copied text run
 * the loop past that delay. Progress text is a truncated percent: 0.375 reads as 37, not 38.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DownpageTests
{
    private static Transform Page()
    {
        // Looked up again on every call instead of kept, so after the page is destroyed a later
        // call finds the page that is there now.
        return PrefabLoaderFactory.GetObjWithCached(DownpageScene.PagePath, false).transform;
    }

    private static string Text(Transform tf, string path)
    {
        return tf.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void DownloadPageShowsACopyAndItsProgress()
    {
        EngineLoop.Reset();
        Transform root = DownpageScene.Build().transform;
        EngineLoop.RunFrame();

        // The item sits under panel_v, so its copy goes to the vertical slot and the horizontal
        // one stays empty.
        UIDoItemDownPageScp.ShowDisplayObj(root.Find("panel_v/item_v").gameObject);
        UIDoItemDownPageScp.ProgressValue(0.375f);
        // 0.2 s covers the tenth of a second the enabled copy waits before it fills its display
        // texts.
        EngineLoop.Run(0.2f);

        Transform page = Page();
        Transform copy = page.Find("m_DisareaTfV/item_v(Clone)");
        Assert.Equal(0, page.Find("m_DisareaTfH").childCount);
        // The display moves across: the source item's own display is switched off while the copy's
        // is on.
        Assert.False(root.Find("panel_v/item_v/display").gameObject.activeSelf);
        Assert.True(copy.Find("display").gameObject.activeSelf);
        Assert.Equal("Domino", Text(copy, "display/m_TxtShow_0"));
        Assert.Equal("Room 8", Text(copy, "display/m_TxtShow_1"));
        Assert.False(copy.Find("display/m_TxtShow_2").gameObject.activeSelf);
        Assert.Equal(0.375f, page.Find("m_SliderV").GetComponent<Slider>().value);
        // 0.375 gives 37%, cut rather than rounded, and both layouts show the same text.
        Assert.Equal("37% loading...", Text(page, "m_ProcessTxtH"));
        Assert.Equal("37% loading...", Text(page, "m_ProcessTxtV"));

        UIDoItemDownPageScp.Destroy();
        EngineLoop.RunFrame();
        UIDoItemDownPageScp.ProgressValue(0.5f);
        // Once a frame has run, the destroyed page compares equal to null, and the progress set
        // after Destroy shows on the page Page() now finds, whose slot is empty.
        Assert.True(page.gameObject == null);
        Assert.Equal(0, Page().Find("m_DisareaTfV").childCount);
        Assert.Equal("50% loading...", Text(Page(), "m_ProcessTxtV"));
    }

    /// <summary>
    /// Parents are nested in the given order and the item, itself named item_v, goes under the
    /// last: for a_v/b the nearest suffix is _v on a_v, for a_v/b_h it is _h on b_h, and plain,
    /// with no suffix, goes to the horizontal slot, so the item's own name does not decide.
    /// </summary>
    [Theory]
    [InlineData("a_v/b", "m_DisareaTfV")]
    [InlineData("a_v/b_h", "m_DisareaTfH")]
    [InlineData("plain", "m_DisareaTfH")]
    public void SlotFollowsTheNearestSuffixAmongTheParents(string parents, string slot)
    {
        EngineLoop.Reset();
        DownpageScene.Build();
        Transform parent = null;
        foreach (string name in parents.Split('/'))
        {
            parent = SceneBuilder.Child(parent, name).transform;
        }
        GameObject item = DownpageScene.Item(parent.gameObject, "item_v", "A", "B").gameObject;
        EngineLoop.RunFrame();

        UIDoItemDownPageScp.ShowDisplayObj(item);

        Assert.Equal(1, Page().Find(slot).childCount);
        Assert.Equal(1, Page().Find("m_DisareaTfH").childCount + Page().Find("m_DisareaTfV").childCount);
    }

    [Fact]
    public void AFilledSlotRefusesAnotherCopyAndKeepsItsProgress()
    {
        EngineLoop.Reset();
        Transform root = DownpageScene.Build().transform;
        GameObject other = DownpageScene.Item(root.Find("panel_h").gameObject, "other", "C", "D").gameObject;
        EngineLoop.RunFrame();

        UIDoItemDownPageScp.ShowDisplayObj(root.Find("panel_h/item_h").gameObject);
        UIDoItemDownPageScp.ProgressValue(0.5f);
        // A second item bound for the filled horizontal slot is turned away: the slot keeps
        // item_h's copy and the 50% text stays.
        UIDoItemDownPageScp.ShowDisplayObj(other);

        Transform slot = Page().Find("m_DisareaTfH");
        Assert.Equal(1, slot.childCount);
        Assert.Equal("item_h(Clone)", slot.GetChild(0).name);
        Assert.Equal("50% loading...", Text(Page(), "m_ProcessTxtH"));
    }

    [Fact]
    public void ADisplayWithoutAnItemLeavesItsSlotEmpty()
    {
        EngineLoop.Reset();
        Transform root = DownpageScene.Build().transform;
        GameObject plain = SceneBuilder.Child(root.Find("panel_v"), "plain");
        EngineLoop.RunFrame();

        // plain is a bare object with no item on it, so nothing is copied.
        UIDoItemDownPageScp.ShowDisplayObj(plain);

        Assert.Equal(0, Page().Find("m_DisareaTfV").childCount);
    }

    [Fact]
    public void ProgressIsClamped()
    {
        EngineLoop.Reset();
        DownpageScene.Build();

        // No frame runs first; 1.5 is held to 1 and shows as 100%.
        UIDoItemDownPageScp.ProgressValue(1.5f);

        Assert.Equal(1f, Page().Find("m_SliderH").GetComponent<Slider>().value);
        Assert.Equal("100% loading...", Text(Page(), "m_ProcessTxtV"));
    }

    [Fact]
    public void ItemCopiesItsSourcesATenthOfASecondAfterEachEnable()
    {
        EngineLoop.Reset();
        Transform item = DownpageScene.Build().transform.Find("panel_h/item_h");
        // Disabling only the Text component of the second source makes its display text empty
        // while it stays active.
        item.Find("source/m_TxtFrom_1").GetComponent<Text>().enabled = false;

        // At 0.05 s the delay has not passed and the display is blank; 0.1 s later it is filled.
        EngineLoop.Run(0.05f);
        Assert.Equal("", Text(item, "display/m_TxtShow_0"));
        EngineLoop.Run(0.1f);
        Assert.Equal("Seven Poker", Text(item, "display/m_TxtShow_0"));
        Assert.Equal("", Text(item, "display/m_TxtShow_1"));
        Assert.True(item.Find("display/m_TxtShow_1").gameObject.activeSelf);
        Assert.False(item.Find("display/m_TxtShow_2").gameObject.activeSelf);

        // Deactivating the first source's object and re-enabling the item starts the delay again,
        // after which the first display text is empty.
        item.Find("source/m_TxtFrom_0").gameObject.SetActive(false);
        item.gameObject.SetActive(false);
        item.gameObject.SetActive(true);
        EngineLoop.Run(0.2f);
        Assert.Equal("", Text(item, "display/m_TxtShow_0"));
    }
}
