using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes that the scripts load, in code from the real classes, with blank
/// placeholder art: only the objects, names, tags, fields and children that the scripts look up
/// or use.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What each button's onClick calls, by the button's name.
    /// </summary>
    static Dictionary<string, System.Action> clicks = new Dictionary<string, System.Action>();

    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Game", Game);
    }

    /// <summary>
    /// Presses the active button of that name: its pointer down, then its onClick. A button that
    /// is not interactable ignores it. False when there is no such button.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject obj = GameObject.Find(name);
        Button button = obj == null ? null : obj.GetComponent<Button>();
        if (button == null)
        {
            return false;
        }
        if (button.interactable)
        {
            button.OnPointerDown(new PointerEventData());
            if (clicks.TryGetValue(name, out System.Action onClick))
            {
                onClick();
            }
        }
        return true;
    }

    static void MainMenu()
    {
        clicks.Clear();
        GameObject canvas = Make("Canvas");
        GameObject main = Make("Menu", canvas);
        MenuUI menu = Make("MenuUI").AddComponent<MenuUI>();
        menu.shop = Make("Shop", canvas, false);
        menu.shopUi = menu.shop.AddComponent<ShopUI>();
        menu.exitView = Make("ExitView", canvas, false);
        menu.loadingWindow = Make("LoadingWindow", canvas, false);
        menu.loafingFill = Make("LoadingFill", menu.loadingWindow).AddComponent<Image>();
        menu.loafingFill.fillAmount = 0;
        menu.loadingProgressText = Make("LoadingText", menu.loadingWindow).AddComponent<Text>();
        menu.muted = new Sprite { name = "muted" };
        menu.notMuted = new Sprite { name = "not muted" };
        menu.audioButtImg = Button(main, "AudioSwitcher", menu.AudioSwitcher).gameObject.AddComponent<Image>();
        // The menu music plays on awake.
        menu.mainAudio = Make("Music").AddComponent<AudioSource>();
        menu.mainAudio.Play();
        Button(main, "PlayGame", menu.PlayGame);
        Button(main, "OpenShop", menu.OpenShop);
        Button(main, "AskForQuit", menu.AskForQuit);
        Button(menu.shop, "CloseShop", menu.CloseShop);
        Button(menu.exitView, "DontQuit", menu.DontQuit);
        Button(menu.exitView, "QuitGame", menu.QuitGame);
    }

    static void Game()
    {
        clicks.Clear();
        GameObject canvas = Make("Canvas");
        GameObject hud = Make("HUD", canvas);
        GameObject uiObject = Make("GameUI");
        GameUI ui = uiObject.AddComponent<GameUI>();
        uiObject.AddComponent<OnPause>();
        ui.startView = Make("StartView", canvas);
        ui.pauseView = Make("PauseView", canvas, false);
        ui.gameOverView = Make("GameOverView", canvas, false);
        ui.loadingView = Make("LoadingView", canvas, false);

        GameObject player = Make("Player");
        player.tag = "Car";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        Box(player, 1, 0.5f, false);
        CarController car = player.AddComponent<CarController>();
        ui.player = car;
        car.carSpeed = 1;
        car.jumpPower = 5;
        car.carsSet = Sprites("car", 3);
        car.wheelsSet = Sprites("wheel", 6);
        car.wheelFront = Make("WheelFront", player).AddComponent<SpriteRenderer>();
        car.wheelFrontShadow = Make("WheelFrontShadow", player).AddComponent<SpriteRenderer>();
        car.wheelBack = Make("WheelBack", player).AddComponent<SpriteRenderer>();
        car.wheelBackShadow = Make("WheelBackShadow", player).AddComponent<SpriteRenderer>();
        car.HealthBar = Make("HealthBar", hud).AddComponent<Slider>();
        car.ArmorBar = Make("ArmorBar", hud).AddComponent<Slider>();
        car.FuelBar = Make("FuelBar", hud).AddComponent<Slider>();
        car.WheelBar = Make("WheelBar", hud).AddComponent<Slider>();
        car.backArmor = Make("BackArmor", player, false);
        car.midArmor = Make("MidArmor", player, false);
        car.frontArmor = Make("FrontArmor", player, false);
        car.dmgBlocks = Make("DamageBlocks", player);
        GameObject carExplosion = Make("CarExplosion", player, false);
        car.carExplosion = carExplosion.AddComponent<ParticleSystem>();
        carExplosion.AddComponent<AudioSource>();
        car.greenBox = Make("GreenBox", player).AddComponent<Animator>();
        car.brownBox = Make("BrownBox", player).AddComponent<Animator>();
        car.barellBack = Make("BarellBack", player).AddComponent<Animator>();
        car.mainAudio = Make("Music").AddComponent<AudioSource>();
        Box(Make("GroundCheck", player, 0, -0.3f), 0.2f, 0.1f, false).gameObject.AddComponent<CheckGroundZ>();
        Box(Make("EndChecker", player, 0, -0.3f), 0.2f, 0.1f, true).gameObject.AddComponent<EndChecker>();

        GameObject gunObject = Make("Gun", player, 0.6f, 0);
        gunObject.AddComponent<Animator>();
        GunForCar gun = gunObject.AddComponent<GunForCar>();
        gun.range = 6;
        gun.cooldown = 0.5f;
        gun.hitSprite = Make("HitSprite", null, false);

        GameObject cameraObject = Make("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>();
        car.cam = cameraObject.AddComponent<CameraController>();
        car.cam.carController = car;
        car.cam.xOffset = 1.3f;
        car.cam.yOffset = 0.07f;

        ObjectPooler pooler = Make("MapManager").AddComponent<ObjectPooler>();
        pooler.player = car;
        pooler.distanceSlider = Make("DistanceSlider", hud).AddComponent<Slider>();
        pooler.distanceSlider.maxValue = 250;
        pooler.distanceSlider.gameObject.AddComponent<RectTransform>();
        pooler.coinPrefab = Engine.Prefab("CoinDrop");
        GameObject coin = Box(Make("Coin", pooler.coinPrefab, 0, 0.6f), 0.3f, 0.3f, true).gameObject;
        coin.tag = "Coin";
        coin.AddComponent<Animator>();
        coin.AddComponent<Coin>();
        pooler.ZombiePrefabs.Add(Zombie("Walker", true));
        pooler.ZombiePrefabs.Add(Zombie("Wanderer", false));
        for (int world = 0; world < 3; world++)
        {
            ObjectPooler.Level level = new ObjectPooler.Level();
            for (int i = 0; i < 3; i++)
            {
                level.levelObjects.Add(Block("Block" + world + i, world + i == 0));
            }
            pooler.objectPool.Add(level);
        }
        pooler.lastBlock = pooler.objectPool[0].levelObjects[0];

        GameObject explosion = Make("Explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<AudioSource>();
        explosion.AddComponent<ParticleExplosion>();

        GameObject ground = Make("Ground", null, -2.5f, -3.5f);
        ground.tag = "Ground";
        ground.AddComponent<MeshFilter>();
        GroundGenerator groundGenerator = ground.AddComponent<GroundGenerator>();
        groundGenerator.cellSize = 1;
        groundGenerator.gridSizeX = 10;
        groundGenerator.gridSizeY = 3;
        Make("LeftCheck", ground);

        GameObject jumpTrigger = Make("JumpTrigger");
        jumpTrigger.AddComponent<CircleCollider2D>().isTrigger = true;
        MoveJumpTrigger mover = jumpTrigger.AddComponent<MoveJumpTrigger>();
        typeof(MoveJumpTrigger).GetField("carTransform", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mover, player.transform);

        GameObject zombieAudio = Make("ZombieAudio");
        zombieAudio.AddComponent<ZombieAudio>().source = zombieAudio.AddComponent<AudioSource>();
        Box(Make("Death", null, 0, -20), 1000, 1, true).gameObject.tag = "Death";
        Box(Make("CarGroundExplos", null, -50, -10), 1, 1, true).gameObject.AddComponent<CarGroundExplos>();
        Box(Make("Destroyer", null, -60, -10), 1, 1, true).gameObject.AddComponent<Destroyer>();

        ui.muted = new Sprite { name = "muted" };
        ui.notMuted = new Sprite { name = "not muted" };
        ui.goldText = Make("GoldText", hud).AddComponent<Text>();
        ui.noFuelText = Make("NoFuelText", hud, false);
        ui.noFuelText.AddComponent<Text>().text = "No fuel";
        ui.stageComplete = Make("StageComplete", hud, false);
        ui.stageComplete.AddComponent<Text>().text = "Stage complete";
        ui.overDistance = Make("OverDistance", ui.gameOverView).AddComponent<Text>();
        ui.overGold = Make("OverGold", ui.gameOverView).AddComponent<Text>();
        ui.overKills = Make("OverKills", ui.gameOverView).AddComponent<Text>();
        Button(ui.startView, "StartGame", ui.StartGame);
        ui.pauseButt = Button(hud, "Pause", ui.Pause);
        ui.attackButt = Button(hud, "Shoot", gun.Shoot);
        ui.jumpButt = Make("Jump", hud).AddComponent<JumpButton>();
        ui.audioButtImg = Button(hud, "AudioSwitcher", ui.AudioSwitcher).gameObject.AddComponent<Image>();
        Button(hud, "CheatHealthAndFuel", car.CheatHealthAndFuel);
        foreach (GameObject view in new[] { ui.pauseView, ui.gameOverView })
        {
            Button(view, "Restart", ui.Restart);
            Button(view, "ToMainMenu", ui.ToMainMenu);
            Button(view, "ToShop", ui.ToShop);
        }
    }

    /// <summary>
    /// A block of the level: its tile mesh, "BlockEnd" marker, zombie spawn point, barrel with its
    /// blast area and spikes.
    /// </summary>
    static GameObject Block(string name, bool active)
    {
        GameObject block = Make(name, null, active);
        block.tag = "Block";
        block.AddComponent<MeshFilter>();
        LevelGenerator generator = block.AddComponent<LevelGenerator>();
        generator.cellSize = 1;
        generator.gridSizeX = 8;
        generator.gridSizeY = 4;
        Block script = block.AddComponent<Block>();
        script.zombiesList = new List<GameObject>();
        Make("LeftCheck", block);
        GameObject end = Box(Make("BlockEnd", block), 0.2f, 1, true).gameObject;
        end.tag = "BlockEnd";
        script.blockEnd = end.transform;
        Make("SpawnPoint", Make("Zombies", block), 5, 2.2f);
        GameObject barrel = Box(Make("Barrel", block, 7, 2.2f), 0.5f, 0.6f, true).gameObject;
        barrel.tag = "Barrel";
        barrel.AddComponent<Rigidbody2D>();
        barrel.AddComponent<BarellController>().damage = 1;
        Box(Make("BlastArea", barrel, false), 3, 3, true).gameObject.AddComponent<BarellExplosion>();
        GameObject spikes = Box(Make("Spikes", block, 3, 1.6f), 0.6f, 0.2f, true).gameObject;
        spikes.tag = "Spikes";
        spikes.AddComponent<ParticleSystem>();
        spikes.AddComponent<ParticleSpike>();
        block.transform.position = new Vector3(-2, -2.4f, 84.68f);
        return block;
    }

    static GameObject Zombie(string name, bool movingLeft)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = "zombie";
        Box(prefab, 0.4f, 1, true);
        Zombie zombie = prefab.AddComponent<Zombie>();
        zombie.maxHealth = 2;
        zombie.movingLeft = movingLeft;
        zombie.speed = 0.3f;
        zombie.blood = Make("Blood", prefab).AddComponent<ParticleSystem>();
        return prefab;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        return Make(name, parent, 0, 0, active);
    }

    static GameObject Make(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent == null ? null : parent.transform;
        obj.transform.localPosition = new Vector3(x, y);
        obj.SetActive(active);
        return obj;
    }

    static BoxCollider2D Box(GameObject obj, float width, float height, bool trigger)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Button Button(GameObject parent, string name, System.Action onClick)
    {
        clicks[name] = onClick;
        return Make(name, parent).AddComponent<Button>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + " " + i };
        }
        return sprites;
    }
}
