// The main scene, built in code in place of the scene file: the objects that the scripts' public
// fields name, wired as the fields need, with blank placeholder sprites and sound clips, and the
// prefabs at the resource paths the scripts load. Sizes and places are the host's own choice.
using talretec;
using UnityEngine;

/// <summary>
/// Each private helper returns the piece it made so Build can hand it to the scripts' fields;
/// prefab templates are made inactive outside the scene root and registered under a resource path.
/// </summary>
public static class SceneBuilder
{
    /// <summary>Builds the scene under an inactive root and wakes it, as a scene load does.</summary>
    public static void Build()
    {
        // Unity runs no Awake or OnEnable on components of an inactive hierarchy until it is
        // activated, so every field below is wired before any script wakes at the final
        // SetActive(true).
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        Transform root = scene.transform;

        Make("OGRoot", root, 0, 0).AddComponent<OGRoot>();
        Make("OInputMgr", root, 0, 0).AddComponent<OInputMgr>();
        GameObject eye = Make("Main Camera", root, 0, 0);
        // A z of -10 puts the camera in front of the z = 0 plane where Make places every other
        // object.
        eye.transform.localPosition = new Vector3(0, 0, -10);
        eye.AddComponent<Camera>();
        CameraController cameraController = eye.AddComponent<CameraController>();
        cameraController.m_bShouldFollow = true;
        cameraController.m_fCameraMaxXOffset = 4f;
        Transform view = eye.transform;

        // In-game buttons and labels, on the camera as a screen overlay.
        GameObject hud = Make("HUD", view, 0, 0);
        // These HUD buttons have no OPopupScene above them, so OButton sends their presses to
        // OGameMgr.m_gameScene, the OMainGameScene wired below.
        Button<OButton>("btn_pause", hud.transform, 8, 4);
        Button<OButton>("btnTab_Left", hud.transform, -7, -3.5f);
        OButton tabRight = Button<OButton>("btnTab_Right", hud.transform, 7, -3.5f);
        GameObject score = Make("Score", view, 0, 0);
        // The three labels and the Score object are handed to LevelManager further down.
        OLabel labelScore = Label("Score", score.transform, 0, 4);
        OLabel labelSpeed = Label("Speed", score.transform, 0, 3.3f);
        OLabel labelHighscore = Label("Highscore", view, -6, 4);

        // Rider: the rig root, the dummy root, the character and its unicycle.
        Transform rider = Make("Rider", root, 0, 0).transform;
        // The same transform becomes OMainGameScene.m_tDummyUniRoot.
        Transform dummyUniRoot = Make("DummyUniRoot", rider, 0, 0).transform;
        GameObject character = Make("Character", dummyUniRoot, 0, 0);
        Rigidbody2D bodyChar = character.AddComponent<Rigidbody2D>();
        GameObject unicycle = Make("Unicycle", character.transform, 0, 0);
        // The body, seat, wheel and pedal renderers are shared with MileageSystemManager further
        // down.
        SpriteRenderer spriteBody = SpriteObject("Body", unicycle.transform, 0, 1.5f);
        spriteBody.gameObject.AddComponent<CapsuleCollider2D>();
        SpriteRenderer spriteSeat = SpriteObject("Seat", unicycle.transform, 0, 1);
        spriteSeat.gameObject.AddComponent<PolygonCollider2D>();
        SpriteRenderer spriteWheel = SpriteObject("Wheel", unicycle.transform, 0, 0);
        CircleCollider2D colliderWheel = spriteWheel.gameObject.AddComponent<CircleCollider2D>();
        Rigidbody2D bodyWheel = spriteWheel.gameObject.AddComponent<Rigidbody2D>();
        SpriteRenderer pedal1 = SpriteObject("Pedal1", unicycle.transform, -0.2f, 0);
        SpriteRenderer pedal2 = SpriteObject("Pedal2", unicycle.transform, 0.2f, 0);

        // Result screen, on the camera; the seat animates it.
        Transform result = Make("ResultScreen", view, 0, 0).transform;
        // The Seat sits on the seat sprite's GameObject, which also carries the PolygonCollider2D
        // and becomes CharacterController.m_goSeat, the object that Player.Crash sends its
        // collision to.
        Seat seat = spriteSeat.gameObject.AddComponent<Seat>();
        // Markers for the result screen's layout, under ResultScreen so they move with the camera.
        seat.m_tHome = Make("HomePos", result, -6, -3).transform;
        seat.m_tShare = Make("SharePos", result, -3, -3).transform;
        seat.m_tRateus = Make("RateusPos", result, 0, -3).transform;
        seat.m_tretry = Make("RetryPos", result, 3, -3).transform;
        seat.m_tTool = Make("ToolPos", result, 6, -3).transform;
        seat.m_tUnlockable = Make("UnlockablePos", result, -5, 1).transform;
        seat.m_tBest = Make("BestPos", result, 0, 2.5f).transform;
        seat.m_matDot = new Material { name = "dot" };
        // The dotted line is placed under the scene root, not the result screen, so it does not
        // follow the camera.
        seat.m_goDottedLineRef = SpriteObject("DottedLine", root, 0, 0).transform;
        // These start inactive, so OInputMgr.isSpriteTouch rejects them and Player.Button does not
        // find them until they are shown; btn_home and btn_Retry also exist in the pause popup,
        // but presses on these copies go to the scene because no popup holds them.
        seat.m_labelCurrent = Hidden(Label("Current", result, 0, 1));
        seat.m_labelBest = Hidden(Label("Best", result, 0, 0));
        seat.m_btnHome = Hidden(Button<OButton>("btn_home", result, 0, 0));
        seat.m_btnShare = Hidden(Button<OButton>("btn_share", result, 0, 0));
        seat.m_btnRateUs = Hidden(Button<OButton>("btn_rateus", result, 0, 0));
        seat.m_btnRetry = Hidden(Button<OButton>("btn_Retry", result, 0, 0));
        seat.m_btnTool = Hidden(Button<OButton>("btn_fb", result, 0, 0));
        seat.m_btnUnlockable = Hidden(Button<OButton>("btn_unlock", result, 0, 0));
        // Parented to the unlock button, so it is hidden and shown with it.
        seat.m_labelUnlockable = Label("Unlockable", seat.m_btnUnlockable.transform, 0, -1);
        seat.m_btnContinue = Hidden(Button<OButton>("btn_continue", result, 5, 1));
        seat.m_audioDots = Clip("dots");
        seat.m_audioUnlocked = Clip("unlocked");

        // The controller takes the seat object, the Seat, both rigidbodies and a particle system.
        CharacterController controller = character.AddComponent<CharacterController>();
        controller.m_goSeat = spriteSeat.gameObject;
        controller.m_seat = seat;
        controller.m_dotParticles = Make("DotParticles", root, 0, 0).AddComponent<ParticleSystem>();
        controller.m_sfxScoredDied1 = Clip("scored_died");
        controller.m_bodyChar = bodyChar;
        controller.m_bodyWheel = bodyWheel;

        // Popups, on the camera, shown one at a time by OGameMgr.
        OPopupTitle title = Popup<OPopupTitle>(view);
        Transform t = title.transform;
        title.blackground = Slide(SpriteObject("Blackground", t, 0, 0).gameObject, out title.blackgroundPos);
        title.nameLogo = Slide(SpriteObject("NameLogo", t, 0, 3).gameObject, out title.namePos);
        OLabel labelIsUnlocked = Label("IsUnlocked", t, 0, 1.8f);
        title.labelIsUnlocked = Slide(labelIsUnlocked.gameObject, out title.unlockPos);
        OButton btnLeft = Button<OButton>("btn-left", t, -3, 0);
        title.btnleft = Slide(btnLeft.gameObject, out title.btnleftPos);
        OButton btnRight = Button<OButton>("btn-right", t, 3, 0);
        title.btnright = Slide(btnRight.gameObject, out title.btnrightPos);
        OButton btnStart = Button<OButton>("btn_Start", t, 0, -1.5f);
        title.btn_Start = Slide(btnStart.gameObject, out title.btnStartPos);
        title.gameCenterButton = Slide(Button<OButton>("gameCenter_button", t, -4.5f, -3.5f).gameObject, out title.gameCenterButtonPos);
        title.rateButton = Slide(Button<OButton>("rate_button", t, -1.5f, -3.5f).gameObject, out title.rateButtonPos);
        title.shareButton = Slide(Button<OButton>("share_button", t, 1.5f, -3.5f).gameObject, out title.shareButtonPos);
        title.noAdsButton = Slide(Button<OButton>("fb_button", t, 4.5f, -3.5f).gameObject, out title.noAdsButtonPos);
        // The sfx toggle and btn_info are not slid, so they start at their layout positions;
        // btn_info is kept in no field, so OPopupTitle can only tell it apart by its id.
        title.toggleBgm = Button<OSpriteToggleButton>("btn_bgm", t, 6.5f, 3.5f);
        title.bgmButton = Slide(title.toggleBgm.gameObject, out title.musicButtonPos);
        title.toggleSfx = Button<OSpriteToggleButton>("btn_sfx", t, 6.5f, 2);
        Button<OButton>("btn_info", t, -6.5f, 3.5f);

        OPopupPauseMenu pause = Popup<OPopupPauseMenu>(view);
        Button<OButton>("btn_resume", pause.transform, 0, 1.5f);
        Button<OButton>("btn_Retry", pause.transform, 0, 0);
        Button<OButton>("btn_home", pause.transform, 0, -1.5f);
        // The pause toggles are stored on the popup and again on OMainGameScene below.
        pause.toggleBgm = Button<OSpriteToggleButton>("btn_bgm", pause.transform, -2, -3);
        pause.toggleSfx = Button<OSpriteToggleButton>("btn_sfx", pause.transform, 2, -3);

        OPopupAbout about = Popup<OPopupAbout>(view);
        Button<OButton>("btn_home", about.transform, 0, -3);

        OGameMgr gameMgr = Make("OGameMgr", root, 0, 0).AddComponent<OGameMgr>();
        OMainGameScene mainScene = Make("OMainGameScene", root, 0, 0).AddComponent<OMainGameScene>();
        gameMgr.m_gameScene = mainScene;
        // OGameMgr.ShowPopup matches popups by GameObject name, which Popup sets to the type name,
        // for example "OPopupPauseMenu"; the game-over popup holds no buttons.
        gameMgr.m_popups = new OPopupScene[] { title, pause, about, Popup<OPopupGameover>(view) };
        mainScene.m_BGM = Clip("bgm");
        mainScene.m_btnRight = tabRight;
        // The HUD root is given as m_goRootAll.
        mainScene.m_goRootAll = hud;
        mainScene.m_menuToggleBgm = title.toggleBgm;
        mainScene.m_menuToggleSfx = title.toggleSfx;
        mainScene.m_pauseToggleBgm = pause.toggleBgm;
        mainScene.m_pauseToggleSfx = pause.toggleSfx;
        mainScene.m_tDummyUniRoot = dummyUniRoot;

        LevelManager level = Make("LevelManager", root, 0, 0).AddComponent<LevelManager>();
        // One chunk for each difficulty; the angle cycles through seven values, so with ten chunks
        // Chunk8 gets angle 8 % 7 = 1.
        level.m_goChunks = new GameObject[(int)LevelManager.ChunkDifficulties.DIFF_COUNT];
        for (int i = 0; i < level.m_goChunks.Length; i++)
        {
            level.m_goChunks[i] = Chunk("Chunk" + i, (R9_Chunk.ChunkDeg)(i % 7));
        }
        // The background template is inactive and outside the scene root, so the template itself
        // never wakes and only copies made from the registered path run.
        GameObject layer = new GameObject("BGLayer1");
        layer.SetActive(false);
        layer.AddComponent<SpriteRenderer>();
        layer.AddComponent<Background>();
        Resources.Register("R9/BGLayer1", layer);
        level.m_goScore = score;
        level.m_labelScore = labelScore;
        level.m_labelSpeed = labelSpeed;
        level.m_labelHighscore = labelHighscore;
        // The game-over labels are the Seat's hidden result labels, so both scripts write to the
        // same objects.
        level.m_gameoverLabelScore = seat.m_labelCurrent;
        level.m_gameoverLabelHighScore = seat.m_labelBest;
        // Three difficulty sets: down, up and flat.
        level.m_diffLevels = new[] { LevelManager.EditorDifficulties.DIFF_DOWN_SET_1, LevelManager.EditorDifficulties.DIFF_UP_SET_1, LevelManager.EditorDifficulties.DIFF_FLAT_SET_1 };

        MileageSystemManager shop = Make("MileageSystemManager", root, 0, 0).AddComponent<MileageSystemManager>();
        // Next and previous are the title's slid btn-right and btn-left, and play is its
        // btn_Start.
        shop.btnNext = btnRight;
        shop.btnPrev = btnLeft;
        shop.m_btnPlay = btnStart;
        shop.m_colliderWheel = colliderWheel;
        shop.m_goBody = spriteBody.gameObject;
        shop.m_goSeat = spriteSeat.gameObject;
        shop.m_goUnicycle = unicycle;
        shop.m_goWheel = spriteWheel.gameObject;
        shop.m_labelIsUnlocked = labelIsUnlocked;
        shop.m_spriteCharBody = spriteBody;
        shop.m_spriteCharSeat = spriteSeat;
        shop.m_spriteCharWheel = spriteWheel;
        shop.m_spritePedal1 = pedal1;
        shop.m_spritePedal2 = pedal2;
        // The riders' position markers live under an inactive holder, so they never render or
        // wake.
        Transform templates = Hidden(Make("Templates", root, 0, 0)).transform;
        // Classic needs 0 mileage and starts unlocked; Red needs 1 and Gold needs 5, and both
        // start locked.
        shop.m_shopItem = new[] { Rider("Classic", 0, false, templates), Rider("Red", 1, true, templates), Rider("Gold", 5, true, templates) };

        // Activating the root wakes every component built above in one pass, as a scene load does.
        scene.SetActive(true);
    }

    private static GameObject Make(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        // SetParent keeps the world position, so localPosition is set afterwards; x and y are then
        // relative to the parent, and z is always 0.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static T Hidden<T>(T part) where T : Object
    {
        ((part as GameObject) ?? ((Component)(Object)part).gameObject).SetActive(false);
        return part;
    }

    private static SpriteRenderer SpriteObject(string name, Transform parent, float x, float y)
    {
        SpriteRenderer sprite = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
        // The SpriteRenderer gives OInputMgr.isSpriteTouch the bounds it tests a touch against.
        sprite.sprite = new Sprite { name = name };
        return sprite;
    }

    private static OLabel Label(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        // The MeshRenderer is the Renderer that carries the label's colour.
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<OLabel>();
    }

    private static T Button<T>(string id, Transform parent, float x, float y) where T : OButton
    {
        T button = SpriteObject(id, parent, x, y).gameObject.AddComponent<T>();
        // The id equals the GameObject's name, so Player.Show and Player.Tap use the same string.
        button.m_buttonId = id;
        if (button is OSpriteToggleButton toggle)
        {
            // Blank on and off sprites for OSpriteToggleButton.Toggle to swap between.
            toggle.m_spriteOn = new Sprite { name = id + "_on" };
            toggle.m_spriteOff = new Sprite { name = id + "_off" };
        }
        return button;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    private static T Popup<T>(Transform view) where T : OPopupScene
    {
        // Inactive until OGameMgr.ShowPopup activates it by name.
        return Hidden(Make(typeof(T).Name, view, 0, 0)).AddComponent<T>();
    }

    /// <summary>The element waits below the screen and slides up to a marker at its place.</summary>
    private static GameObject Slide(GameObject element, out Transform marker)
    {
        // The marker is a sibling made before the move, so it keeps the layout spot: btn_Start at
        // (0, -1.5) gives btn_StartPos at (0, -1.5) and moves the button to (0, -11.5).
        marker = Make(element.name + "Pos", element.transform.parent, element.transform.localPosition.x, element.transform.localPosition.y).transform;
        element.transform.localPosition = element.transform.localPosition - new Vector3(0, 10, 0);
        return element;
    }

    /// <summary>A terrain piece: an exit marker for each angle, the score marker, a light and its ground, tagged "Finish".</summary>
    private static GameObject Chunk(string name, R9_Chunk.ChunkDeg deg)
    {
        // Made inactive at the top level, so it stays a template and Player.Crash, which finds
        // only active colliders, meets only spawned copies.
        GameObject go = Hidden(new GameObject(name));
        R9_Chunk chunk = go.AddComponent<R9_Chunk>();
        chunk.m_deg = deg;
        chunk.m_tNext = new Transform[7];
        for (int i = 0; i < chunk.m_tNext.Length; i++)
        {
            // Seven exit markers 20 units ahead, stepping down by 0.5: i = 0 gives y = 1.5, i = 3
            // gives 0, and i = 6 gives -1.5.
            chunk.m_tNext[i] = Make("Next" + i, go.transform, 20, (3 - i) * 0.5f).transform;
        }
        chunk.m_tScore = Make("Score", go.transform, 10, 2).transform;
        chunk.light = Make("Light", go.transform, 10, 4);
        chunk.m_labelLevel = Label("Level", go.transform, 10, 3);
        SpriteRenderer ground = SpriteObject("Ground", go.transform, 10, -0.5f);
        // The "Finish" tag is what Player.Crash looks for.
        ground.gameObject.tag = "Finish";
        ground.gameObject.AddComponent<PolygonCollider2D>();
        // The template is registered under the same name it was given.
        Resources.Register("R9/" + name, go);
        return go;
    }

    private static CharacterShopItem Rider(string name, float mileage, bool locked, Transform templates)
    {
        // The body, seat and wheel markers use the same local offsets as the live unicycle parts
        // (1.5, 1 and 0).
        return new CharacterShopItem
        {
            m_sProductName = name,
            m_fMileageRequired = mileage,
            m_bIsLocked = locked,
            m_bodyPosition = Make(name + "BodyPos", templates, 0, 1.5f).transform,
            m_seatPosition = Make(name + "SeatPos", templates, 0, 1).transform,
            m_wheelPosition = Make(name + "WheelPos", templates, 0, 0).transform,
            m_wheelRadius = 0.5f,
            m_bodySprite = new Sprite { name = name + "Body" },
            m_seatSprite = new Sprite { name = name + "Seat" },
            m_wheelSprite = new Sprite { name = name + "Wheel" },
            m_pedalSprite1 = new Sprite { name = name + "Pedal1" },
            m_pedalSprite2 = new Sprite { name = name + "Pedal2" },
            m_sprPreview = new Sprite { name = name + "Preview" },
        };
    }
}
