/*
 * Runs the game's scripts under xunit with no real engine. The constructor resets the static state
 * that outlives a test, and each test then loads a scene and advances it with Engine.Frame. Keys,
 * clicks and contacts go in through the helpers, and the checks read components found by name. Run
 * is the shared setup for in-game tests: it loads Game, presses StartGame and caches the car and
 * the pooler singleton, which FirstZombie and most tests read. The helpers that click or touch
 * first assert that the input was taken, then run one frame so the scripts react before the
 * checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job of the scripts, through the scenes that the start builds and the stand-in's
/// entries for frames, keys and contacts; then the rules that the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Set only by Run and one test; nothing refreshes it when a scene reloads, so tests that load
    /// again call Run before using it.
    /// </summary>
    CarController car;
    ObjectPooler pooler;

    /// <summary>
    /// xunit builds a new instance for each test, so this reset runs before every test: PlayerPrefs
    /// keeps its values for the whole process, and timeScale, the audio pause and the quit flag are
    /// static.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.pause = false;
        Time.timeScale = 1;
        Engine.quit = false;
        Scenes.Register();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// GameObject.Find skips inactive objects and prefabs, so a missing or hidden object throws a
    /// NullReferenceException here and fails the test.
    /// </summary>
    static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// GetKeyDown is true only in the frame the key was pressed for, so the press must be followed
    /// by exactly this one frame for the scripts to see it.
    /// </summary>
    static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
    }

    /// <summary>
    /// The assert fails the test when Scenes.Click returns false; the frame after lets the scripts
    /// act on the click.
    /// </summary>
    static void Click(string name)
    {
        Assert.True(Scenes.Click(name));
        Engine.Frame();
    }

    /// <summary>
    /// Phase is handed to Engine.Touch as given; "Exit" ends a contact, as TriggerPiecesDoTheirPart
    /// uses.
    /// </summary>
    static void Touch(string a, string b, string phase = "Enter")
    {
        Assert.True(Engine.Touch(a, b, phase));
        Engine.Frame();
    }

    static MenuUI Menu()
    {
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        return Find<MenuUI>("MenuUI");
    }

    /// <summary>
    /// The run stays frozen at timeScale 0 until the StartGame click, as
    /// RunStandsFrozenUntilStartGame checks.
    /// </summary>
    void Run()
    {
        SceneManager.LoadScene("Game");
        Frames(2);
        Click("StartGame");
        car = GameUI.instance.player;
        pooler = ObjectPooler.instance;
    }

    /// <summary>
    /// Reads pool 0's first level object, its Block's first zombie, afresh on each call; it throws
    /// if any of those lists is empty.
    /// </summary>
    Zombie FirstZombie()
    {
        return pooler.objectPool[0].levelObjects[0].GetComponent<Block>().zombiesList[0].GetComponent<Zombie>();
    }

    [Fact]
    public void MenuOpensWithTheSavedSoundState()
    {
        // Saved before the menu loads, so the menu sees it when it starts.
        PlayerPrefs.SetInt("Mute", 1);
        MenuUI menu = Menu();
        Assert.True(AudioListener.pause);
        Assert.Same(menu.muted, menu.audioButtImg.sprite);
    }

    [Fact]
    public void SoundSwitchTogglesAndSaves()
    {
        MenuUI menu = Menu();
        // With the preferences cleared, sound starts on, so this first click turns it off and
        // stores 1. The click in the run turns it back on, which shows the state carries across
        // scenes.
        Click("AudioSwitcher");
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute", 0));
        Assert.Same(menu.muted, menu.audioButtImg.sprite);
        Run();
        Click("AudioSwitcher");
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("Mute", 1));
        Assert.Same(GameUI.instance.notMuted, GameUI.instance.audioButtImg.sprite);
    }

    [Fact]
    public void PlayShowsTheLoadThenRunsTheGame()
    {
        MenuUI menu = Menu();
        Click("PlayGame");
        Frames(2);
        Assert.True(menu.loadingWindow.activeSelf);
        Assert.Equal("66%", menu.loadingProgressText.text);
        // The fill is expected to trail the two-thirds the text shows by 0.05: 0.6167, checked to
        // three places.
        Assert.Equal(2f / 3 - 0.05f, menu.loafingFill.fillAmount, 3);
        Frames(2);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Frames(1);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ShopOpensAndClosesWithTheMusic()
    {
        MenuUI menu = Menu();
        Click("OpenShop");
        Assert.True(menu.shop.activeSelf);
        Assert.False(menu.mainAudio.isPlaying);
        Click("CloseShop");
        Assert.False(menu.shop.activeSelf);
        Assert.True(menu.mainAudio.isPlaying);
    }

    [Fact]
    public void QuitPromptOpensClosesAndQuits()
    {
        MenuUI menu = Menu();
        Key(KeyCode.Escape);
        Assert.True(menu.exitView.activeSelf);
        Key(KeyCode.Escape);
        Assert.False(menu.exitView.activeSelf);
        // Reopens the prompt for DontQuit to close; the next Escape opens it once more for
        // QuitGame.
        Key(KeyCode.Escape);
        Click("DontQuit");
        Assert.False(menu.exitView.activeSelf);
        Key(KeyCode.Escape);
        Click("QuitGame");
        Assert.Equal(1, PlayerPrefs.GetInt("Rate", 0));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RunStandsFrozenUntilStartGame()
    {
        SceneManager.LoadScene("Game");
        Frames(2);
        car = GameUI.instance.player;
        float x = car.transform.position.x;
        // At timeScale 0, thirty frames leave the car's x exactly where it was.
        Frames(30);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(x, car.transform.position.x);
        Click("StartGame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(car.mainAudio.isPlaying);
        Assert.False(GameUI.instance.startView.activeSelf);
    }

    [Fact]
    public void CarDrivesAndEverythingFollows()
    {
        Run();
        float x = car.transform.position.x;
        float cameraX = Camera.main.transform.position.x;
        Frames(60);
        // Sixty frames are expected to carry the car one unit, with the ground kept 2.5 behind it
        // and the jump trigger under it at y −0.515.
        Assert.Equal(x + 1, car.transform.position.x, 2);
        Assert.True(Camera.main.transform.position.x > cameraX + 0.9f);
        Assert.Equal(car.transform.position.x - 2.5f, GameObject.Find("Ground").transform.position.x, 2);
        Assert.Equal(new Vector3(car.transform.position.x, -0.515f, 0), GameObject.Find("JumpTrigger").transform.position);
        // Health set directly shows up in the bar after one frame, so the bars are refreshed from
        // the car's values; 0.4 is the wheel bar with no Wheel upgrade saved.
        car.health = 3;
        Frames(1);
        Assert.Equal(3, car.HealthBar.value);
        Assert.Equal(car.fuel, car.FuelBar.value);
        Assert.Equal(0.4f, car.WheelBar.value, 3);
    }

    [Fact]
    public void FuelDrainsThenTheRunEnds()
    {
        Run();
        Frames(54);
        Assert.Equal(350, car.fuel);
        Frames(66);
        // Between the checks, 66 frames take 11 fuel, one unit per six frames; from fuel 1, twelve
        // frames empty the tank and end the run.
        Assert.Equal(339, car.fuel);
        car.fuel = 1;
        Frames(12);
        Assert.Equal(0, car.carSpeed);
        Assert.True(GameUI.instance.noFuelText.activeSelf);
        Assert.True(GameUI.instance.gameOverView.activeSelf);
    }

    [Fact]
    public void SpaceJumps()
    {
        Run();
        Key(KeyCode.Space);
        Assert.Equal(50, car.transform.eulerAngles.z);
        Assert.Equal(new Vector2(15, 5), car.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("CarJump", Engine.PlayedState(car.GetComponent<Animator>()));
        Engine.Frame();
        Assert.Equal(30, car.transform.eulerAngles.z);
    }

    [Fact]
    public void JumpNeedsBlockContactAndItsWait()
    {
        Run();
        Rigidbody2D body = car.GetComponent<Rigidbody2D>();
        Key(KeyCode.Space);
        // Without touching a block, the second Space does nothing: velocity x stays at 15 instead
        // of growing by another 15.
        Frames(30);
        Key(KeyCode.Space);
        Assert.Equal(15, body.velocity.x);
        Touch("Player", "Block");
        Key(KeyCode.Space);
        Assert.Equal(30, body.velocity.x);
        Touch("Player", "Block");
        // A jump right after block contact is refused; after 20 more frames the same click works,
        // taking x from 30 to 45.
        Click("Jump");
        Assert.Equal(30, body.velocity.x);
        Frames(20);
        Click("Jump");
        Assert.Equal(45, body.velocity.x);
    }

    [Fact]
    public void ShootingHurtsZombiesAndSetsOffBarrels()
    {
        Run();
        Zombie zombie = FirstZombie();
        // Its result is not asserted; with no frame between them, this click and the next count as
        // one hit, taking health from 2 to 1 (ButtonsThatAreOffIgnoreClicks sees 2 untouched).
        Scenes.Click("Shoot");
        Click("Shoot");
        Assert.Equal(1, zombie.health);
        Assert.True(zombie.GetComponent<Collider2D>().enabled);
        Click("Shoot");
        Assert.False(zombie.GetComponent<Collider2D>().enabled);
        Assert.Equal(1, GameUI.instance.zombiesKilled);
        // With the zombie down, the next shot reaches the barrel and opens its blast area, which
        // is gone 60 frames later.
        Frames(30);
        Click("Shoot");
        GameObject blast = GameObject.Find("BlastArea");
        Assert.NotNull(blast);
        Assert.False(GameObject.Find("Barrel").GetComponent<Collider2D>().enabled);
        Frames(60);
        Assert.False(blast.activeSelf);
    }

    [Fact]
    public void ZombiesSpawnWalkAndDieOnTheCar()
    {
        Run();
        Zombie zombie = FirstZombie();
        // The copy keeps its prefab's name because Instantiate copies the name; it hangs under
        // SpawnPoint.
        Assert.Contains(pooler.ZombiePrefabs, p => p.name == zombie.gameObject.name);
        Assert.Equal("SpawnPoint", zombie.transform.parent.gameObject.name);
        float x = zombie.transform.position.x;
        Frames(60);
        // Sixty frames walk it 0.3 units, left or right by movingLeft.
        Assert.Equal(x + (zombie.movingLeft ? -0.3f : 0.3f), zombie.transform.position.x, 2);
        zombie.movingLeft = true;
        Touch("Player", "zombie");
        // Hitting the car moving left costs the car 1 of its 5 health, kills the zombie and drops
        // one coin.
        Assert.Equal(4, car.health);
        Assert.True(zombie.blood.isPlaying);
        Assert.False(zombie.GetComponent<Collider2D>().enabled);
        Assert.Equal(1, GameUI.instance.zombiesKilled);
        Assert.Single(ObjectPooler.coins);
    }

    [Fact]
    public void ZombiesHurtByTheWorldOnlyWhenMovingLeft()
    {
        Run();
        // In world 2, a zombie moving right does no harm, while one moving left takes 3 health (5
        // to 2).
        pooler.worldType = 2;
        FirstZombie().movingLeft = false;
        Touch("Player", "zombie");
        Assert.Equal(5, car.health);
        // Readies the same zombie for a second contact.
        FirstZombie().ResetZombie();
        FirstZombie().movingLeft = true;
        Touch("Player", "zombie");
        Assert.Equal(2, car.health);
    }

    [Fact]
    public void BarrelBlowsUpAndItsBlastHurts()
    {
        Run();
        BarellController barrel = Find<BarellController>("Barrel");
        barrel.ExplosionAreaOn();
        // The blast kills the zombie and takes 1 from the car; touching the barrel itself takes 1
        // more and plays the explosion at its spot.
        Touch("BlastArea", "zombie");
        Touch("BlastArea", "Player");
        Assert.False(FirstZombie().GetComponent<Collider2D>().enabled);
        Assert.Equal(4, car.health);
        Touch("Player", "Barrel");
        Assert.Equal(3, car.health);
        Assert.Equal(barrel.transform.position, GameObject.Find("Explosion").transform.position);
        Assert.True(Find<AudioSource>("Explosion").isPlaying);
        // The barrel goes inactive after 11 frames; one frame later it is back with its collider
        // on and at its saved local position.
        Frames(11);
        Assert.False(barrel.gameObject.activeSelf);
        Frames(1);
        Assert.True(barrel.GetComponent<Collider2D>().enabled);
        Assert.Equal(barrel.savedPosition, barrel.transform.localPosition);
    }

    [Fact]
    public void SpikesTakeWheelArmorThenSlow()
    {
        PlayerPrefs.SetInt("Wheel", 1);
        Run();
        GameObject spikes = GameObject.Find("Spikes");
        // With Wheel level 1, the first spikes only use up the wheel armor. The second slows the
        // car from 1 to 0.75, drops distanceInc to 0.9 and moves the camera offset to 1.27.
        Touch("Player", "Spikes");
        Assert.Equal(0, car.wheelArmor);
        Assert.Equal(1, car.carSpeed);
        Assert.True(spikes.GetComponent<ParticleSystem>().isPlaying);
        Touch("Player", "Spikes");
        Assert.Equal(0.75f, car.carSpeed);
        Assert.Equal(0.9f, pooler.distanceInc, 3);
        Assert.Equal(1.27f, car.cam.xOffset, 3);
        Frames(60);
        Assert.False(spikes.activeSelf);
    }

    [Fact]
    public void ArmorTakesWholeHitsBeforeHealth()
    {
        PlayerPrefs.SetInt("Armor", 2);
        Run();
        // Armor takes whole hits: two hits of 4 each use up one armor piece while health stays 5.
        // Then 2 leaves 3, and 3 more ends the run.
        car.TakeDamage(4);
        Assert.Equal(1, car.armor);
        Assert.Equal(5, car.health);
        Assert.Equal("TakeDamage2", Engine.PlayedState(car.GetComponent<Animator>()));
        car.TakeDamage(4);
        Assert.False(car.backArmor.activeSelf || car.midArmor.activeSelf || car.ArmorBar.gameObject.activeSelf);
        car.TakeDamage(2);
        Assert.Equal(3, car.health);
        car.TakeDamage(3);
        Assert.False(car.alive);
        Assert.Equal("Death", Engine.PlayedState(car.GetComponent<Animator>()));
        Assert.True(car.carExplosion.gameObject.activeSelf && car.carExplosion.isPlaying);
        Assert.True(GameUI.instance.gameOverView.activeSelf);
    }

    [Fact]
    public void DeathTriggerOrColliderEndsTheRun()
    {
        Run();
        Touch("Player", "Death");
        Assert.False(car.alive);
        Assert.True(GameUI.instance.gameOverView.activeSelf);
        // Running again reloads Game and refreshes car, so the second half checks a new car.
        Run();
        GameObject.Find("Death").GetComponent<Collider2D>().isTrigger = false;
        Touch("Player", "Death");
        Assert.Equal(0, car.health);
        // With Death no longer a trigger, the contact takes health to 0, frees the body's rotation
        // and sets gameOver.
        Assert.Equal(RigidbodyConstraints2D.None, car.GetComponent<Rigidbody2D>().constraints);
        Assert.True(car.gameOver);
    }

    [Fact]
    public void CoinsAreDroppedPickedAndSaved()
    {
        PlayerPrefs.SetInt("Gold", 10);
        PlayerPrefs.SetInt("Attack", 2);
        // Attack 2 kills the zombie, which has 2 health, in one shot, and it drops a coin.
        Run();
        Click("Shoot");
        Assert.Equal("coinDrop", Engine.PlayedState(Find<Animator>("Coin")));
        Touch("Player", "Coin");
        Assert.Equal(1, CarController.gold);
        Assert.Equal("x1", GameUI.instance.goldText.text);
        Assert.Null(GameObject.Find("Coin"));
        car.TakeDamage(5);
        // The death saves the old total plus this run's static gold: 10 + 1 = 11.
        Assert.Equal(11, PlayerPrefs.GetInt("Gold", 0));
        for (int i = 0; i < 60; i++)
        {
            pooler.DropCoin(Vector3.zero);
        }
        // Sixty drops leave between 2 and 60 coins listed, so the list need not grow by one per
        // call.
        Assert.InRange(ObjectPooler.coins.Count, 2, 60);
    }

    [Fact]
    public void StageCompleteRestoresTheCar()
    {
        Run();
        car.TakeDamage(2);
        car.fuel = 100;
        // One unit short of the first stage's length of 250; sixteen frames finish it.
        pooler.distance = 249;
        Frames(16);
        Assert.True(GameUI.instance.stageComplete.activeSelf);
        Assert.Equal(1, pooler.worldType);
        Assert.Equal(5, car.health);
        Assert.Equal(5, car.HealthBar.maxValue);
        Assert.Equal(350, car.fuel);
        Assert.Equal(1.025f, car.carSpeed);
        Assert.Equal(125, pooler.distanceSlider.GetComponent<RectTransform>().sizeDelta.x);
        Frames(120);
        Assert.False(GameUI.instance.stageComplete.activeSelf);
    }

    [Fact]
    public void StagesDoubleAndTheWorldStopsAtTwo()
    {
        // Each stage doubles the length, 250, 500, 1000, 2000, but the world type and speed grow
        // only twice: speed goes 1.025, then 1.05, then stays.
        Run();
        for (int stage = 1; stage <= 3; stage++)
        {
            pooler.distance = pooler.distanceSlider.maxValue - 1;
            Frames(16);
        }
        Assert.Equal(2000, pooler.distanceSlider.maxValue);
        Assert.Equal(2, pooler.worldType);
        Assert.Equal(1.05f, car.carSpeed);
    }

    [Fact]
    public void BlocksBuildAndStream()
    {
        Run();
        // Checks the block's width of 8, its end marker at 8 and the ground mesh's 120 vertices,
        // then clears the block's zombie, barrel and spikes.
        GameObject block = pooler.lastBlock;
        Assert.Equal(8, block.GetComponent<LevelGenerator>().mesh.bounds.size.x);
        Assert.Equal(8, block.GetComponent<Block>().blockEnd.localPosition.x);
        Assert.NotNull(block.GetComponent<BoxCollider2D>());
        Assert.Equal(120, GameObject.Find("Ground").GetComponent<MeshFilter>().mesh.vertices.Length);
        Zombie zombie = FirstZombie();
        zombie.Die();
        Find<BarellController>("Barrel").gameObject.SetActive(false);
        Touch("Player", "Spikes");
        pooler.worldType = 1;
        // With pool 1 holding only this block, the next block placed must be this one.
        pooler.objectPool[1].levelObjects = new List<GameObject> { block };
        Touch("Player", "BlockEnd");
        Frames(58);
        // After 58 frames, the block's x has reached −2; two frames later it is reused one width
        // ahead, −2 + 8, plus a gap of 0.2 to 0.35, with its pieces and zombie reset for world 1.
        Assert.Equal(-2, block.transform.position.x);
        Frames(2);
        Assert.True(block.activeSelf);
        Assert.InRange(block.transform.position.x, -2 + 8 + 0.2f, -2 + 8 + 0.35f);
        Assert.True(block.transform.Find("Barrel").gameObject.activeSelf && block.transform.Find("Spikes").gameObject.activeSelf);
        Assert.Equal(3, zombie.maxHealth);
        Assert.Equal(3, zombie.health);
        Assert.True(zombie.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void GameOverShowsAndSavesTheRun()
    {
        Run();
        // Score and the saved Distance take the whole part: 42.7 gives 42.
        pooler.wholeDistance = 42.7f;
        car.TakeDamage(5);
        Assert.Equal("Score: 42", GameUI.instance.overDistance.text);
        Assert.Equal("Coins: 0", GameUI.instance.overGold.text);
        Assert.Equal("Kills: 0", GameUI.instance.overKills.text);
        Assert.Equal(42, PlayerPrefs.GetInt("Distance", 0));
        Assert.False(GameUI.instance.pauseButt.interactable || GameUI.instance.attackButt.interactable || GameUI.instance.jumpButt.interactable);
        Assert.Equal(0.15f, car.mainAudio.volume);
        Assert.False(ZombieAudio.instance.source.enabled);
    }

    [Fact]
    public void AnEmptyTankShowsNoFuelButADeathDoesNot()
    {
        Run();
        // Two framed shots kill the zombie, so the coin and the kill count before the death.
        Click("Shoot");
        Click("Shoot");
        Touch("Player", "Coin");
        Touch("Player", "Death");
        car.fuel = 0;
        Frames(30);
        // The run already ended by death, so the empty tank shows no no-fuel text.
        Assert.False(GameUI.instance.noFuelText.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal("Kills: 1", GameUI.instance.overKills.text);
    }

    [Fact]
    public void PauseAndResume()
    {
        Run();
        // Escape pauses with the car audio at 0.05, and a second Escape resumes at 0.4.
        Key(KeyCode.Escape);
        Assert.True(GameUI.instance.pauseView.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0.05f, car.mainAudio.volume);
        Key(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.4f, car.mainAudio.volume);
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Key(KeyCode.P);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameUI.instance.pauseView.activeSelf);
        Key(KeyCode.P);
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        // Losing focus pauses the run and turns the attack button off.
        Engine.Broadcast("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameUI.instance.attackButt.interactable);
    }

    [Fact]
    public void LeaveARun()
    {
        Run();
        GameObject player = car.gameObject;
        Key(KeyCode.Escape);
        Click("Restart");
        Assert.NotSame(player, GameObject.Find("Player"));
        Run();
        pooler.wholeDistance = 7;
        Key(KeyCode.Escape);
        // ToShop saves the distance, 7, but leaves Game the active scene; ToMainMenu then changes
        // it.
        Click("ToShop");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(7, PlayerPrefs.GetInt("Distance", 0));
        Click("ToMainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CheatFillsHealthAndFuel()
    {
        Run();
        Click("CheatHealthAndFuel");
        Assert.Equal(250, car.health);
        Assert.Equal(250, car.HealthBar.maxValue);
        Assert.InRange(car.fuel, 9999, 10000);
        Assert.Equal(1, car.carSpeed);
        Assert.Equal(1.3f, car.cam.xOffset);
    }

    [Fact]
    public void SavedUpgradesAreRead()
    {
        PlayerPrefs.SetInt("CarColor", 2);
        PlayerPrefs.SetInt("Health", 7);
        PlayerPrefs.SetInt("Fuel", 500);
        PlayerPrefs.SetInt("Armor", 3);
        PlayerPrefs.SetInt("Wheel", 2);
        PlayerPrefs.SetInt("Attack", 4);
        Run();
        Assert.Same(car.carsSet[2], car.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(7, car.health);
        Assert.InRange(car.fuel, 499, 500);
        Assert.True(car.backArmor.activeSelf && car.midArmor.activeSelf && car.frontArmor.activeSelf);
        // Wheel level 2 picks wheelsSet entries 4 and 5 for these wheels.
        Assert.Same(car.wheelsSet[4], car.wheelBack.sprite);
        Assert.Same(car.wheelsSet[5], car.wheelFrontShadow.sprite);
        Assert.Equal(4, Find<GunForCar>("Gun").attackDamage);
    }

    [Fact]
    public void TriggerPiecesDoTheirPart()
    {
        Run();
        // Each trigger piece is checked alone: ground contact, the destroyer removing a zombie,
        // the end checker's tag and the ground explosion removing the player.
        Touch("GroundCheck", "Ground");
        Assert.True(Find<CheckGroundZ>("GroundCheck").isOnTheGround);
        Touch("Destroyer", "zombie");
        Assert.Null(GameObject.Find(FirstZombie().gameObject.name));
        pooler.objectPool[0].levelObjects[1].SetActive(true);
        // With both blocks entered, leaving one keeps the Block tag; leaving the second changes it
        // to Fall.
        Touch("EndChecker", "Block00");
        Touch("EndChecker", "Block01");
        Touch("EndChecker", "Block00", "Exit");
        Assert.Equal("Block", Find<EndChecker>("EndChecker").triggerTag);
        Touch("EndChecker", "Block01", "Exit");
        Assert.Equal("Fall", Find<EndChecker>("EndChecker").triggerTag);
        Touch("CarGroundExplos", "Player");
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void QuittingCountsARate()
    {
        Run();
        Application.Quit();
        Assert.Equal(1, PlayerPrefs.GetInt("Rate", 0));
    }

    [Fact]
    public void ButtonsThatAreOffIgnoreClicks()
    {
        Run();
        // Once the run ends, the buttons ignore clicks: the zombie keeps 2 health and the car does
        // not tilt.
        car.TakeDamage(5);
        Click("Shoot");
        Click("Jump");
        Assert.Equal(2, FirstZombie().health);
        Assert.Equal(0, car.transform.eulerAngles.z);
    }
}
