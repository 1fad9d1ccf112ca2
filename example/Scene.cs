/*
 * Builds the scene by creating named objects with Make and attaching components to them, filling
 * each script's public fields with the objects, texts, clips and materials it works on. The room
 * comes first: the camera, GameManager and its UI, the hero with its inventory, and the objects to
 * look at, pick up or use. Each of those objects is made by Activable and, where it needs another
 * object, wired by Needs. The shooter sits around x 100, the character select around x 200 and the
 * dialogue at x 300, all at z -100, away from the room. The scene name is only printed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code, as the editor would have laid it out: every script of src/ placed and
/// wired, short lines of text, and blank placeholder art. Any scene name gets this same scene.
/// </summary>
public static class Scene
{
    public static void Build(string sceneName)
    {
        System.Console.WriteLine("Loaded scene " + sceneName);
        var gameManager = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
        // The only camera the scene gets; from (0, 10, -10) it looks down and ahead onto the room,
        // which lies between z 3 and 12.
        var camera = Make("MainCamera", 0, 10, -10).AddComponent<Camera>();
        camera.transform.LookAt(new Vector3(0, 0, 4));
        gameManager.textPanel = Make("TextPanel", 0, 0, 0).AddComponent<GUIText>();
        gameManager.cursor = Make("Cursor", 0, 0, 0).AddComponent<GUITexture>();
        gameManager.cursor.enabled = false;
        gameManager.fadePlaneRenderer = Make("FadePlane", 0, 0, 0).AddComponent<Renderer>();
        gameManager.fadePlaneRenderer.enabled = false;
        gameManager.lookAtTexture = new Texture2D { name = "look" };
        gameManager.actionLookAtTexture = new Texture2D { name = "use" };
        gameManager.inventoryIcon = new Texture2D { name = "bag" };
        Make("Cutscene", 0, 0, 0).AddComponent<Cutscene>().cutSceneText =
            Say("Night falls on the little flat.", "The hero cannot sleep.", "Maybe a look around will help.");

        var hero = Make("Hero", 0, 0, 0);
        Box(hero, 1, 2, 1);
        hero.AddComponent<Rigidbody>();
        gameManager.heroController = hero.AddComponent<HeroController>();
        // VisMesh, a child of Hero, holds the walk and idle clips and the hero's renderer, which
        // PyjamaInteraction later gets as characterRenderer.
        var visMesh = Make("VisMesh", 0, 0, 0, hero.transform);
        Clips(visMesh, ("walk", 1), ("idle", 1));
        var heroRenderer = visMesh.AddComponent<Renderer>();
        gameManager.heroController.visMesh = visMesh;
        var range = Make("InteractionRange", 0, 0, 0, hero.transform);
        // The range is put on the layer that Unity's default raycasts skip, so its 3 by 3 trigger
        // box around the hero is not hit by pointer rays aimed at nearby objects.
        range.layer = LayerMask.NameToLayer("Ignore Raycast");
        Box(range, 3, 2, 3).isTrigger = true;

        gameManager.inventory = Make("Inventory", 0, 0, 0).AddComponent<HeroInventory>();
        // The panel and its three slots sit at y 9.4, z -7.1, one unit apart in x, just in front
        // of the camera at (0, 10, -10).
        gameManager.inventory.inventoryBackPanel = Make("InventoryPanel", 0, 9.4f, -7.1f);
        gameManager.inventory.objectPosition = new List<GameObject> { Make("Slot1", -1, 9.4f, -7.1f), Make("Slot2", 0, 9.4f, -7.1f), Make("Slot3", 1, 9.4f, -7.1f) };

        Activable("Lamp", -6, 0, "An old lamp.").AddComponent<NoActionInteraction>().actionMessage = Say("It does not work.");

        var egg = Activable("Egg", -4, 3, "An egg.");
        Clips(egg, ("hatch", 1));
        var eggPickup = egg.AddComponent<PickableObjectInteraction>();
        eggPickup.sizeInInventory = new Vector3(0.3f, 0.3f, 0.3f);
        eggPickup.pickupMessage = Say("Got the egg.");

        var pyjama = Activable("Pyjama", 4, 3, "A pyjama.");
        var pyjamaPickup = pyjama.AddComponent<PyjamaInteraction>();
        pyjamaPickup.sizeInInventory = new Vector3(0.3f, 0.3f, 0.3f);
        pyjamaPickup.pickupMessage = Say("Got the pyjama.");
        pyjamaPickup.characterRenderer = heroRenderer;
        pyjamaPickup.withoutPyjamaMaterial = new Material { name = "Plain" };
        pyjamaPickup.withPyjamaMaterial = new Material { name = "Pyjama" };

        // The window gets no look-at lines, so its lookAtTextTable is an empty list.
        var window = Activable("Window", -6, 8);
        Clips(window, ("open", 1), ("close", 1));
        var openClose = window.AddComponent<OpenCloseInteraction>();
        // The window animates itself with the open and close clips added just above.
        openClose.animatedObject = window;
        openClose.lookAtIsClosedMessage = Say("The window is closed.");
        openClose.lookAtIsOpenedMessage = Say("The window is open.");
        openClose.actionOpenMessage = Say("Fresh air!");
        openClose.actionCloseMessage = Say("Closed again.");
        // The bird starts inactive at (-6, 3, 9), one unit past the window at z 8; Find still
        // reaches it, so "show Bird" works before the bird appears.
        var bird = Make("Bird", -6, 3, 9);
        Clips(bird, ("fly", 2));
        bird.SetActive(false);
        var cutSceneTrigger = window.AddComponent<CutSceneTrigger>();
        // The trigger on the window holds the bird and the name of the bird's 2-second fly clip.
        cutSceneTrigger.cutSceneObjectTable = new List<GameObject> { bird };
        cutSceneTrigger.cutSceneAnimationName = "fly";

        // Needs returns the bed's interaction so that the window fields, which only the bed has,
        // can be set next.
        var bed = Needs<BedInteraction>(Activable("Bed", 6, 8, "A bed."), pyjama, "I need my pyjama first.", "Good night.");
        bed.windowGameObject = window;
        bed.windowIsOpenMessage = Say("Too cold with the window open.");
        bed.windowIsNotOpenMessage = Say("The window is shut.");
        Needs<KitchenEggOnDragInteraction>(Activable("Pan", -3, 12, "A pan."), egg, "The pan is empty.", "Fried egg!");
        Needs<KitchenCatOnDragInteraction>(Activable("Cat", 0, 12, "A hungry cat."), egg, "The cat wants something.", "The cat loves eggs.");
        var nest = Activable("Nest", 3, 12, "A nest.");
        // A clip of endless length never ends, so the nest reports rest as playing until Play
        // switches it to hatch; Play is called here, at build time.
        Clips(nest, ("hatch", 1), ("rest", float.PositiveInfinity)).Play("rest");
        Needs<PlayAnimOnDragInteraction>(nest, egg, "The nest is empty.", "The egg hatches.").animationName = "hatch";

        // The Activable objects stand between x -6 and 6 and between z 3 and 12, inside this 20 by
        // 20 box around (0, 6). If boxes are centred on their objects, the ground's centre at 0.5
        // below y 0 and each Activable's centre at 0.5 above put the ground's top and the objects'
        // bottoms both at y 0.
        Box(Make("Ground", 0, -0.5f, 6), 20, 1, 20);
        // A wide, thin box at height 6 over the room, on the layer that raycasts skip, named as
        // the plane that dragged objects move over.
        var dragPlane = Make("DraggedObjectPlane", 0, 6, 4);
        dragPlane.layer = LayerMask.NameToLayer("Ignore Raycast");
        Box(dragPlane, 40, 0.1f, 40);

        // The shooter, behind the camera.
        var player = Make("Player", 100, 0, -100);
        Box(player, 1, 2, 1);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<WalkingFilter>();
        // As a child at (0, 1, 0), the gun sits at world (100, 1, -100), level with the enemy's
        // position.
        var gun = Make("Gun", 0, 1, 0, player.transform);
        gun.AddComponent<LineRenderer>().enabled = false;
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Light>().enabled = false;
        gun.AddComponent<PlayerShooting2>();
        var health = player.AddComponent<PlayerHealth>();
        health.textHealth = Make("HealthText", 0, 0, 0).AddComponent<Text>();
        health.textHealth2 = Make("HealthText2", 0, 0, 0).AddComponent<Text>();
        health.damageImage = Make("DamageImage", 0, 0, 0).AddComponent<Image>();
        health.damageImage2 = Make("DamageImage2", 0, 0, 0).AddComponent<Image>();
        health.overCanvas = Hidden("GameOver");
        // The enemy stands 5 units along +x from the player, on the Shootable layer.
        var enemy = Make("Enemy", 105, 1, -100);
        enemy.layer = LayerMask.NameToLayer("Shootable");
        Box(enemy, 1, 1, 1);
        enemy.AddComponent<EnemyHealth>();
        // EnemyHealth adds its scoreValue to the static ScoreManager.score when the enemy dies;
        // this object gets the two score texts.
        var score = Make("ScoreManager", 0, 0, 0).AddComponent<ScoreManager>();
        score.scoreText = Make("ScoreText", 0, 0, 0).AddComponent<Text>();
        score.scoreAdText = Make("ScoreAdText", 0, 0, 0).AddComponent<Text>();
        // Head and Render start 1.5 above the player's position; Head faces +x, toward the enemy,
        // and both are handed to PlayerCamMovement.
        var head = Make("Head", 100, 1.5f, -100);
        head.transform.LookAt(new Vector3(101, 1.5f, -100));
        var render = Make("Render", 100, 1.5f, -100);
        var camMovement = render.AddComponent<PlayerCamMovement>();
        camMovement.Head = head.transform;
        camMovement.playerRender = render.transform;

        // The character-select menu and the dialogue.
        var character = Make("Character", 200, 0, -100);
        character.AddComponent<Animator>();
        var moveControl = character.AddComponent<MoveControl>();
        // Three waypoints 2 units apart. From the character at (200, 0, -100) they lead +z to
        // (200, 0, -98), +x to (202, 0, -98), then -z to (202, 0, -100), so the square's fourth
        // corner is the start.
        moveControl.wayPointList = new[] { Make("WayPoint1", 200, 0, -98).transform, Make("WayPoint2", 202, 0, -98).transform, Make("WayPoint3", 202, 0, -100).transform };
        moveControl._chosePlayerTxt = Make("ChoseText", 0, 0, 0).AddComponent<Text>();
        // _namePanel is an array holding a single hidden panel.
        moveControl._namePanel = new[] { Hidden("NamePanel") };
        moveControl.PlayGameBtn = Hidden("PlayButton");
        moveControl._circleTrigger = Make("Circle", 0, 0, 0).AddComponent<CircleTrigger>();
        var soda = Make("SodaBikini", 300, 0, -100);
        soda.AddComponent<Animator>();
        var talk = soda.AddComponent<SodaBikiniControl>();
        talk.talkSodaBikiTxt = Make("TalkText", 0, 0, 0).AddComponent<Text>();
        // The two clips carry only their names.
        talk.Cute = new AnimationClip { name = "Cute" };
        talk.Cry = new AnimationClip { name = "Cry" };
        // Eight lines of talk, indexed from 0 to 7.
        talk.talkText = new[] { "...", "Hello.", "Nice day.", "I am thirsty.", "A soda?", "No thanks.", "Where is my bear?", "I lost my bear!" };
        talk.SodaBikiniPanelWantBear = Hidden("WantBearPanel");
        talk.gau = Hidden("Gau");
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        // The parent is set before localPosition so that x, y and z count from the parent; with no
        // parent they are world coordinates.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Hidden(string name)
    {
        var gameObject = Make(name, 0, 0, 0);
        gameObject.SetActive(false);
        return gameObject;
    }

    static Collider Box(GameObject gameObject, float x, float y, float z)
    {
        // Each call adds a fresh Collider of size x by y by z and returns it, which is how the
        // interaction range is made a trigger.
        var collider = gameObject.AddComponent<Collider>();
        collider.size = new Vector3(x, y, z);
        return collider;
    }

    /// <summary>
    /// Copies the lines into the List&lt;string&gt; that the message fields take.
    /// </summary>
    static List<string> Say(params string[] lines) => new List<string>(lines);

    static Animation Clips(GameObject gameObject, params (string name, float length)[] clips)
    {
        var animation = gameObject.AddComponent<Animation>();
        // Each clip is a name and a length in seconds.
        foreach (var (name, length) in clips) animation.clips.Add(new AnimationClip { name = name, length = length });
        return animation;
    }

    /// <summary>A unit box standing on the ground at x, z that the hero can look at and use.</summary>
    static GameObject Activable(string name, float x, float z, params string[] lookAt)
    {
        // Raised by half the height of its unit box.
        var gameObject = Make(name, x, 0.5f, z);
        Box(gameObject, 1, 1, 1);
        gameObject.AddComponent<ActivableObject>().lookAtTextTable = Say(lookAt);
        return gameObject;
    }

    static T Needs<T>(GameObject gameObject, GameObject needed, string missing, string owned) where T : ObjectNeededInteraction, new()
    {
        var interaction = gameObject.AddComponent<T>();
        // The needed object must have been made by Activable, because Activable is what gives it
        // the ActivableObject read here.
        interaction.neededObject = needed.GetComponent<ActivableObject>();
        interaction.objectMissingMessage = Say(missing);
        interaction.objectOwnedMessage = Say(owned);
        return interaction;
    }
}
