/*
 * Drives the player's car. Each frame it moves the car right at carSpeed, clamps its tilt,
 * refreshes the HUD sliders and handles the pause and jump keys. On start it loads color, health,
 * fuel, armor and wheel level from PlayerPrefs, and two repeating timers tick the jump cooldown
 * and drain fuel. Hits go through TakeDamage, which spends armor before health, and spikes go
 * through Spiked, which spends wheel armor before speed. Running out of health or fuel ends in Die
 * or Stop; both reach GameOver, which is guarded by gameOver and saves gold and distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
    public bool gameOver;

    public Sprite[] wheelsSet;
    public Sprite[] carsSet;

    public SpriteRenderer wheelFront;
    public SpriteRenderer wheelFrontShadow;
    public SpriteRenderer wheelBack;
    public SpriteRenderer wheelBackShadow;


    [Range(0.5f, 2)]
    public float carSpeed;
    [Range(0, 150)]
    public float jumpPower;

    public CameraController cam;

    Rigidbody2D carRigit;
    Animator carAnim;

    [SerializeField] CarState myCarState;

    float cdOnJump;
    bool canJump;
    /// <summary>
    /// Cooldown in seconds. Jump sets it to 0.3 and MySecondsTimer subtracts 0.1 every 0.1 s, so
    /// the next jump needs three ticks and a Block contact.
    /// </summary>
    float jumpTimer;
    /// <summary>
    /// Gold collected this run. It is static so Coin can add to it; InitializeData resets it to 0
    /// and SaveData adds it to the stored total.
    /// </summary>
    public static int gold;

    public int maxHealth;
    public int health;
    public int wheelArmor;
    public int armor;
    public int fuel;

    public bool alive = true;

    public WheelJump wheel1;
    public WheelJump wheel2;

    public Slider HealthBar;
    public Slider FuelBar;
    public Slider ArmorBar;
    public Slider WheelBar;

    public GameObject backArmor;
    public GameObject frontArmor;
    public GameObject midArmor;
    public GameObject dmgBlocks;

    public ParticleSystem carExplosion;
    public Animator greenBox;
    public Animator brownBox;
    public Animator barellBack;

    public AudioSource mainAudio;
    AudioSource carAudio;


    /// <summary>
    /// Speed lost per spike hit once no wheel armor is left.
    /// </summary>
    public float slow = 0.25f;
    /// <summary>
    /// Animator state played on armored hits, chosen by armor level in SetArmorAndWheels.
    /// </summary>
    string takeDamageAnim;

    enum CarState
    {
        jump,
        ride,
        dead
    }


    void Start()
    {
        InitializeData();
        SetBars();

    }
    void Update()
    {
        Acceliration();
        Stabilization();

        UpdateBars();

        if (Input.GetKeyDown(KeyCode.P))
        {
            // P toggles pause by setting Time.timeScale to 0 or 1; movement scales by
            // Time.deltaTime, so the car stops while paused.
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {

            Jump();

        }
    }

    public void CheatHealthAndFuel()
    {
        maxHealth = 250;
        health = 250;
        fuel = 10000;
        carSpeed = 1f;
        cam.xOffset = 1.3f;
        SetBars();
    }

    public void SetBars()
    {
        // Each maximum is taken from the current value, so every bar starts full;
        // CheatHealthAndFuel calls this again to rescale.
        HealthBar.maxValue = health;
        HealthBar.value = health;

        ArmorBar.maxValue = armor;
        ArmorBar.value = armor;

        FuelBar.maxValue = fuel;
        FuelBar.value = fuel;

        // The wheel bar shows speed above 0.6: a carSpeed of 1 gives 0.4, and each 0.25 spike
        // slowdown lowers it.
        WheelBar.maxValue = carSpeed - 0.6f;
        WheelBar.value = carSpeed - 0.6f;
    }

    void UpdateBars()
    {
        HealthBar.value = health;
        ArmorBar.value = armor;
        FuelBar.value = fuel;
        WheelBar.value = carSpeed - 0.6f;

    }

    void FuelDecrease()
    {

        // This runs every 0.1 s, so the default 350 fuel lasts 35 seconds. At zero fuel, or once
        // dead, it calls Stop on every later tick.
        if (fuel > 0 && alive)
        {
            fuel--;
        }
        else
        {
            Stop();
        }
    }

    void InitializeData()
    {
        myCarState = CarState.ride;
        // Defaults are color 0, health 5 and fuel 350 when nothing is saved.
        GetComponent<SpriteRenderer>().sprite = carsSet[PlayerPrefs.GetInt("CarColor", 0)];
        maxHealth = PlayerPrefs.GetInt("Health", 5);
        fuel = PlayerPrefs.GetInt("Fuel", 350);
        gold = 0;
        SetArmorAndWheels();

        carAudio = GetComponent<AudioSource>();
        carRigit = GetComponent<Rigidbody2D>();
        carAnim = GetComponent<Animator>();
        health = maxHealth;

        canJump = true;
        jumpTimer = 0;

        // Jump cooldown ticks start at once; fuel drain starts after one second.
        InvokeRepeating("MySecondsTimer", 0f, 0.1f);
        InvokeRepeating("FuelDecrease", 1f, 0.1f);

    }

    void SetArmorAndWheels()
    {
        armor = PlayerPrefs.GetInt("Armor", 0);
        wheelArmor = PlayerPrefs.GetInt("Wheel", 0);
        // wheelsSet holds a pair per wheel level: the even index is the wheel and the next is its
        // shadow, so level 2 uses 4 and 5.
        wheelBack.sprite = wheelsSet[wheelArmor * 2];
        wheelBackShadow.sprite = wheelsSet[wheelArmor * 2 + 1];
        wheelFront.sprite = wheelsSet[wheelArmor * 2];
        wheelFrontShadow.sprite = wheelsSet[wheelArmor * 2 + 1];

        // Levels 3 to 5 show the same parts and animation, and level 0 hides the armor bar; any
        // other value leaves takeDamageAnim unset.
        switch (PlayerPrefs.GetInt("Armor", 0))
        {
            case 0:
                takeDamageAnim = "Ride";
                ArmorBar.gameObject.SetActive(false);
                break;
            case 1:
                backArmor.SetActive(true);
                takeDamageAnim = "TakeDamage1";
                break;
            case 2:
                backArmor.SetActive(true);
                midArmor.SetActive(true);
                takeDamageAnim = "TakeDamage2";
                break;
            case 3:
                backArmor.SetActive(true);
                midArmor.SetActive(true);
                frontArmor.SetActive(true);
                takeDamageAnim = "TakeDamage";
                break;
            case 4:
                backArmor.SetActive(true);
                midArmor.SetActive(true);
                frontArmor.SetActive(true);
                takeDamageAnim = "TakeDamage";
                break;
            case 5:
                backArmor.SetActive(true);
                midArmor.SetActive(true);
                frontArmor.SetActive(true);
                takeDamageAnim = "TakeDamage";
                break;
        }
    }
    void MySecondsTimer()
    {
        jumpTimer -= 0.1f;
    }
    void Acceliration()
    {
        // Translate works in local space, so a tilted car drives along its tilt.
        transform.Translate(new Vector3(carSpeed * Time.deltaTime, 0, 0));


    }

    public void Jump()
    {

        if (alive)
        {
            // A jump needs both a Block contact since the last jump and an expired cooldown.
            if (canJump && jumpTimer <= 0)
            {
                canJump = false;
                jumpTimer = 0.3f;
                Debug.Log("Jump");
                cam.yOffset = -0.13f;
                transform.eulerAngles = new Vector3(0, 0, 50);
                // The forward push is three times the upward push; Stabilization pulls the
                // 50-degree snap back to 30 on the next frame.
                carRigit.AddForce(new Vector3(jumpPower * 3, jumpPower, 0), ForceMode2D.Impulse);
                carAnim.Play("CarJump", -1, 0f);
            }
        }

    }

    /// <summary>
    /// Staying on a Block re-arms jumping every physics step, so canJump stays false only while
    /// airborne.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Block")
        {
            canJump = true;
            cam.yOffset = 0.07f;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Block")
        {
            canJump = true;
            cam.yOffset = 0.07f;
        }
        // A Death collision zeroes speed, armor and health, frees rotation and knocks the car back
        // by 7 before Die.
        if (collision.gameObject.tag == "Death")
        {
            carSpeed = 0;
            armor = 0;
            health = 0;
            Camera.main.GetComponent<CameraController>().xOffset = 0;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-7, 0), ForceMode2D.Impulse);
            Die();
            alive = false;

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "fly")
        {
            myCarState = CarState.jump;
        }
        // Reaching a block's end marker starts that block's off-screen check.
        if (collision.tag == "BlockEnd")
        {
            collision.transform.parent.GetComponent<Block>().Deactivate();
        }

        if (collision.tag == "Death")
        {
            Die();
        }

        if (collision.tag == "Spikes")
        {
            Spiked();
            collision.GetComponent<ParticleSpike>().SpikeCast(collision.gameObject);
        }

        if (collision.gameObject.tag == "zombie")
        {
            // A zombie with movingLeft set deals worldType plus one damage, so world 0 deals 1;
            // every zombie touched bleeds and dies.
            if (collision.transform.GetComponent<Zombie>().movingLeft)
            {
                TakeDamage(ObjectPooler.instance.worldType + 1);
            }
            collision.transform.GetComponent<Zombie>().Bleed();
            collision.transform.GetComponent<Zombie>().Die();
        }
    }

    void Die()
    {
        alive = false;
        ObjectPooler.instance.StopDistance();
        carSpeed = 0;
        carAnim.Play("Death");
        brownBox.Play("Stay");
        greenBox.Play("Stay");
        barellBack.Play("Stay");
        carExplosion.gameObject.SetActive(true);
        carExplosion.Play();
        carExplosion.GetComponent<AudioSource>().Play();
        cam.xOffset = 0;


        // Die and Stop can run more than once, but the gameOver flag lets GameOver run only once.
        if (!gameOver)
        {
            GameOver();
        }
    }

    void Stop()
    {
        alive = false;
        ObjectPooler.instance.StopDistance();
        carSpeed = 0;
        brownBox.Play("Stay");
        greenBox.Play("Stay");
        barellBack.Play("Stay");
        cam.xOffset = 0;
        // The no-fuel message appears only for an empty tank; Stop is also reached with fuel left
        // when the car is dead.
        if (fuel <= 0)
        {
            GameUI.instance.noFuelText.SetActive(true);
        }

        if (!gameOver)
        {
            GameOver();
        }
    }
    void Stabilization()
    {
        // DeltaAngle maps 0 to 360 into -180 to 180, so 350 becomes -10 and is reset flat; 30 and
        // above is held at 30.
        float tilt = Mathf.DeltaAngle(0, transform.eulerAngles.z);
        if (tilt >= 30)
        {
            transform.eulerAngles = new Vector3(0, 0, 30);

        }
        if (tilt < 0)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);

        }
    }

    public void TakeDamage(int damage)
    {
        // Each armored hit removes one armor point whatever the damage; only with no armor left
        // does the damage amount reduce health.
        if (armor > 0)
        {
            armor--;
            if (alive)
            {
                carAnim.Play(takeDamageAnim, -1, 0f);
            }
            // When the last armor point goes, all armor parts, the damage blocks and the armor bar
            // are hidden.
            if (armor == 0)
            {
                Debug.Log("Armor 0");
                backArmor.SetActive(false);
                frontArmor.SetActive(false);
                midArmor.SetActive(false);
                dmgBlocks.SetActive(false);
                ArmorBar.gameObject.SetActive(false);
            }

        }
        else
        {
            health -= damage;
            CheckHealth();
        }
        carAudio.Play();


    }

    public void Spiked()
    {
        carAnim.Play("SlowDown", -1, 0f);
        // Wheel armor absorbs one spike hit each. Without it, the car loses `slow` speed, the
        // pooler's distanceInc drops by 0.1 if it is at least 0.1, and the camera leads by 0.03
        // less.
        if (wheelArmor > 0)
        {
            wheelArmor--;
        }
        else
        {
            if (carSpeed > 0)
            {
                carSpeed -= slow;
                if (ObjectPooler.instance.distanceInc >= 0.1f)
                {
                    ObjectPooler.instance.distanceInc -= 0.1f;
                }
                cam.xOffset -= 0.03f;
            }
        }


    }

    void CheckHealth()
    {
        if (health <= 0)
        {
            Die();
        }
    }

    /// <summary>
    /// gameOver is set after the save and the UI call.
    /// </summary>
    void GameOver()
    {
        SaveData();
        GameUI.instance.GameOver();
        gameOver = true;
        mainAudio.volume = 0.15f;
    }

    public void SaveData()
    {
        Debug.Log("Gold " + gold);
        // Run gold is added to the stored total, while distance replaces the stored value,
        // truncated to int.
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + gold);
        PlayerPrefs.SetInt("Distance", (int)ObjectPooler.instance.wholeDistance);
    }
}
