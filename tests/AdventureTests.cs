/*
 * Drives the adventure room with pointer, key and wait commands and checks the hero, the text
 * panel, the inventory and the scene that ends up loaded. The constructor sends SetPlayMode before
 * each test, because before play mode a ground click leaves the hero where he stands. Points are
 * "x y" pixel strings on an 800 by 600 screen, appended to commands such as click, tap and mouse.
 * A trailing 1 on a click makes it the right-click look action. Panel, Get and Active read objects
 * by name through SceneTest.
 */
using UnityEngine;
using Xunit;

/// <summary>The adventure room, in Play from the start of each test.</summary>
public class AdventureTests : SceneTest
{
    /// <summary>
    /// Each constant is appended after a command word, so "click " + Lamp becomes "click 172 227";
    /// Slot1 and Slot2 are inventory places and only mean something while the inventory is open.
    /// </summary>
    const string Lamp = "172 227", Egg = "271 294", Pyjama = "529 294", Window = "245 370", Bed = "555 370",
        Pan = "333 412", Cat = "400 412", Nest = "467 412", Icon = "720 555", Slot1 = "212 510", Slot2 = "400 510";

    public AdventureTests() => Run("send GameManager SetPlayMode");

    /// <summary>
    /// Null when nothing is being dragged, which the drop and close checks rely on.
    /// </summary>
    static ActivableObject Dragged => Get<GameManager>("GameManager").GetDraggedObject();

    /// <summary>Picks the egg up, opens the inventory and drags the egg from its slot.</summary>
    static void DragTheEgg() => Run("click " + Egg, "wait 1.5", "key I", "click " + Slot1);

    [Fact]
    public void ALeftClickOrSingleTapOnTheGroundWalksTheHeroThere()
    {
        // The ground just before the hero: the ray meets the ground, then the hero's box under it.
        Run("click 400 190", "wait 0.5");
        Near(new Vector3(0, 0, -0.8f), Get<Transform>("Hero").position);
        Run("click 455 332", "wait 0.3");
        // 0.3 s after the second click the hero is still on the way, so the walk clip is the one
        // playing.
        Assert.Equal("walk", Get<Animation>("VisMesh").playing);
        Run("wait 1");
        Near(new Vector3(2, 0, 6), Get<Transform>("Hero").position);
        Assert.Equal("idle", Get<Animation>("VisMesh").playing);
        // A tap with count 1 on the ground also walks, to (-2, 0, -2) here.
        Run("tap 316 153 1", "wait 1.5");
        Near(new Vector3(-2, 0, -2), Get<Transform>("Hero").position);
    }

    [Fact]
    public void ARightClickOrSingleTapOnAnObjectTurnsTheHeroToItAndShowsItsLookText()
    {
        // The hero does not walk for a look; he only turns, so his forward is checked with a tight
        // 0.01 tolerance.
        Run("click " + Lamp + " 1");
        Assert.Equal("An old lamp.", Panel);
        Near(new Vector3(-1, 0, 0), Get<Transform>("Hero").forward, 0.01f);
        Run("tap " + Egg + " 1");
        Assert.Equal("An egg.", Panel);
        // The expected forward is a unit vector: 0.8² + 0.6² = 1.
        Near(new Vector3(-0.8f, 0, 0.6f), Get<Transform>("Hero").forward, 0.01f);
    }

    [Fact]
    public void OverAnObjectTheCursorShowsTheLookOrInRangeTheActionTexture()
    {
        var cursor = Get<GUITexture>("Cursor");
        Run("mouse " + Lamp);
        Assert.True(cursor.enabled && !UnityEngine.Cursor.visible);
        Assert.Equal("look", cursor.texture.name);
        // The cursor texture sits at the pointer in 0 to 1 screen units: 172 / 800 = 0.215 and 227
        // / 600 ≈ 0.378.
        Near(new Vector3(172 / 800f, 227 / 600f, 0), cursor.transform.position, 0.001f);
        Run("mouse 700 50");
        Assert.True(!cursor.enabled && UnityEngine.Cursor.visible);
        // The hero walks into range of the lamp. The pointer first moves off the lamp and then
        // back, so the cursor is chosen again, and in range it shows use rather than look.
        Run("click " + Lamp, "wait 1.5", "mouse 700 50", "mouse " + Lamp);
        Assert.Equal("use", cursor.texture.name);
    }

    [Fact]
    public void AnObjectOutOfRangeIsUsedOnArrivalAndInRangeAtOnce()
    {
        Run("click " + Lamp);
        // The lamp is out of range, so its use text is not shown at the moment of the click; it
        // appears once the hero has walked there, within 1.5 s.
        Assert.NotEqual("It does not work.", Panel);
        Run("wait 1.5");
        Assert.Equal("It does not work.", Panel);
        Run("wait 2.5");
        // The use text is cleared again within the next 2.5 s.
        Assert.Equal("", Panel);
        var standing = Get<Transform>("Hero").position;
        Run("click " + Lamp);
        Assert.Equal("It does not work.", Panel);
        // In range, the use text comes at once, and the hero keeps exactly the same position.
        Assert.Equal(standing, Get<Transform>("Hero").position);

        // After a walk back to (2, 0, 6), a two-count tap on the lamp acts like a left click:
        // nothing yet, then the text on arrival.
        Run("click 455 332", "wait 2.5", "tap " + Lamp + " 2");
        Assert.Equal("", Panel);
        Run("wait 1.5");
        Assert.Equal("It does not work.", Panel);
    }

    [Fact]
    public void TheWindowOpensAndClosesWithItsMessagesAndItsFirstOpeningPlaysTheCutscene()
    {
        var window = Get<OpenCloseInteraction>("Window");
        Run("click " + Window, "wait 1.5");
        Assert.True(window.isOpen);
        Assert.Equal("Fresh air!", Panel);
        Assert.Equal("open", Get<Animation>("Window").playing);
        // Only this first opening is checked for the bird cutscene.
        Assert.True(Active("Bird") && Get<Animation>("Bird").isPlaying);
        // The look text follows the window's state: "open" now, "closed" after the second click.
        Run("click " + Window + " 1");
        Assert.Equal("The window is open.", Panel);
        Run("wait 1", "click " + Window);
        Assert.False(window.isOpen);
        Assert.Equal("Closed again.", Panel);
        Assert.Equal("close", Get<Animation>("Window").playing);
        Run("click " + Window + " 1");
        Assert.Equal("The window is closed.", Panel);
    }

    [Fact]
    public void ClicksOnTheWindowAreIgnoredWhileItOpensOrCloses()
    {
        var window = Get<OpenCloseInteraction>("Window");
        // By 2.5 s the opening has finished. The first of the two quick clicks starts the closing,
        // and the second falls while the window is still moving, so the window ends closed rather
        // than opened again.
        Run("click " + Window, "wait 2.5", "click " + Window, "click " + Window);
        Assert.False(window.isOpen);
        // The same holds for opening: of two back-to-back clicks only the first counts, and the
        // window ends open.
        Run("wait 1", "click " + Window, "click " + Window);
        Assert.True(window.isOpen);
    }

    [Fact]
    public void PickingUpHidesTheItemIntoTheInventoryAndThePyjamaDressesTheHero()
    {
        Assert.Equal("Plain", Get<Renderer>("VisMesh").sharedMaterial.name);
        Run("click " + Pyjama, "wait 1.5");
        Assert.False(Active("Pyjama"));
        Assert.Equal("Got the pyjama.", Panel);
        // Picking up the pyjama swaps the hero mesh's material from Plain to Pyjama.
        Assert.Equal("Pyjama", Get<Renderer>("VisMesh").sharedMaterial.name);
        Run("click " + Egg, "wait 1.5");
        Assert.False(Active("Egg"));
        Assert.Equal("Got the egg.", Panel);
        var inventory = Get<HeroInventory>("Inventory");
        Assert.True(inventory.HasObject(Get<ActivableObject>("Pyjama")) && inventory.HasObject(Get<ActivableObject>("Egg")));
    }

    [Fact]
    public void KeyIOrMenuOrTheIconTogglesTheInventoryWithItsItemsAtTheirSlots()
    {
        Run("click " + Egg, "wait 1.5", "key I");
        var egg = Get<Transform>("Egg");
        // Opening the inventory shows the picked-up egg again, now at its slot in the world and
        // scaled down to 0.3.
        Assert.True(Active("InventoryPanel") && Active("Egg"));
        Near(new Vector3(-1, 9.3f, -7.1f), egg.position, 0.001f);
        Near(new Vector3(0.3f, 0.3f, 0.3f), egg.localScale, 0.001f);
        Run("key Menu");
        // Key Menu closes the panel and hides the egg with it; clicking the icon then opens the
        // panel again.
        Assert.False(Active("InventoryPanel") || Active("Egg"));
        Run("click " + Icon);
        Assert.True(Active("InventoryPanel"));
    }

    [Fact]
    public void AnItemClickedInTheOpenInventoryFollowsThePointerUntilDropped()
    {
        DragTheEgg();
        var egg = Get<ActivableObject>("Egg");
        Assert.Same(egg, Dragged);
        Run("mouse 465 353");
        // While dragged, the egg follows the pointer at 465 353 to about (1, 6.05, -3).
        Near(new Vector3(1, 6.05f, -3), egg.transform.position, 0.15f);
        // A right click drops the egg: nothing is left dragged and the egg is hidden.
        Run("click 465 353 1");
        Assert.Null(Dragged);
        Assert.False(Active("Egg"));
        // Whatever the click on Slot1 takes up, closing the inventory by its icon leaves nothing
        // dragged.
        Run("key I", "click " + Slot1, "click " + Icon);
        Assert.Null(Dragged);
    }

    [Fact]
    public void WithThePyjamaTheBedSaysGoodNightThenFadesToScene02()
    {
        // The window is shut from the start, so the pyjama is the bed's only missing condition
        // here.
        Run("click " + Pyjama, "wait 1.5", "click " + Bed, "wait 1.5");
        Assert.Equal("Good night.", Panel);
        Run("wait 2");
        var fade = Get<Renderer>("FadePlane");
        // Two seconds after "Good night." the fade plane is only partly opaque, with alpha
        // strictly between 0 and 1.
        Assert.True(fade.enabled && fade.material.color.a > 0 && fade.material.color.a < 1);
        Run("wait 3");
        Assert.Equal("Scene02", Application.loadedLevelName);
    }

    [Fact]
    public void TheBedWantsThePyjamaAndAShutWindow()
    {
        Run("click " + Bed, "wait 1.5");
        Assert.Equal("I need my pyjama first.", Panel);
        Run("click " + Window, "wait 1.5", "click " + Pyjama, "wait 1.5", "click " + Bed, "wait 1.5");
        Assert.Equal("Too cold with the window open.", Panel);
        Run("wait 6");
        // When refused, the bed loads no scene even after 6 s.
        Assert.Equal("Scene01", Application.loadedLevelName);
    }

    [Fact]
    public void TheDraggedEggGoesIntoThePanOrToTheCatAndTheirSceneLoads()
    {
        DragTheEgg();
        Run("click " + Pan, "wait 1.5");
        Assert.Equal("Fried egg!", Panel);
        // Using the egg on the pan takes it out of the inventory.
        Assert.False(Get<HeroInventory>("Inventory").HasObject(Get<ActivableObject>("Egg")));
        Run("wait 6");
        Assert.Equal("Scene03", Application.loadedLevelName);

        // Play mode is set again before the second drag, as the constructor did for the first.
        Run("send GameManager SetPlayMode");
        DragTheEgg();
        Run("click " + Cat, "wait 7.5");
        Assert.Equal("Scene04", Application.loadedLevelName);
    }

    [Fact]
    public void TheDraggedEggHatchesInTheNestWhichHidesWhenTheClipEnds()
    {
        DragTheEgg();
        Run("click " + Nest, "wait 1.2");
        Assert.Equal("hatch", Get<Animation>("Nest").playing);
        Assert.Equal("hatch", Get<Animation>("Egg").playing);
        // Hatching moves the egg to the world origin, and both the nest and the egg play hatch.
        Assert.Equal(Vector3.zero, Get<Transform>("Egg").position);
        Assert.True(Active("Egg") && Active("Nest"));
        Run("wait 1");
        // Within the next second the hatch clip ends and the nest is hidden.
        Assert.False(Active("Nest"));
    }

    [Fact]
    public void ADragNeededTargetWantsItsItemDraggedNotJustHeld()
    {
        Run("click " + Egg, "wait 1.5", "click " + Pyjama, "wait 1.5", "click " + Pan, "wait 1.5");
        Assert.Equal("The pan is empty.", Panel);
        // Just holding the egg in the inventory is not enough: the first click on the pan finds it
        // empty. Dragging from Slot2 instead of the egg's first slot gets the same answer.
        Run("wait 2.5", "key I", "click " + Slot2, "click " + Pan);
        Assert.Equal("The pan is empty.", Panel);
    }
}
