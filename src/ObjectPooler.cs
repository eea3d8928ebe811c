/*
 * Runs the endless level by counting distance, advancing stages and reusing pooled blocks and
 * coins. Start sets the static instance and runs IncrementDistance every 0.25 s. When a stage's
 * distance is reached, ChangeStage resets the bar, doubles the target, raises worldType up to 2
 * and refills the car from saved upgrades. ActivateBlock picks an inactive block from the current
 * world's pool and places it after lastBlock. It may drop a coin and turns the block's hazards and
 * zombies back on. Coins live in a static list that GetCoin fills as needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler instance;
    public CarController player;
    [System.Serializable]
    public class Level
    {
        public List<GameObject> levelObjects = new List<GameObject>();
    }

    public List<Level> objectPool = new List<Level>();
    public List<GameObject> ZombiePrefabs = new List<GameObject>();
    public GameObject lastBlock;
    public float sizeOfBlock;
    /// <summary>
    /// Replaced with a new list in each Start, so only coins made since the latest Start are
    /// reused.
    /// </summary>
    public static List<GameObject> coins;
    public GameObject coinPrefab;
    public static GameObject coinPref;
    Vector3 lastBlockPosition;
    public int worldType;
    public Slider distanceSlider;
    public Image distanceBack;
    public float distanceInc = 1;
    public float distance;
    public float wholeDistance;
    /// <summary>
    /// Stage lengths double each stage: 250, 500, 1000 and so on.
    /// </summary>
    float maxStageDistance = 250;

    void Start()
    {
        instance = this;
        lastBlockPosition = lastBlock.transform.position;
        worldType = 0;
        coinPref = coinPrefab;
        coins = new List<GameObject>();
        // Each tick adds distanceInc, so with distanceInc 1 the first 250-unit stage takes 62.5 s
        // of scaled time.
        InvokeRepeating("IncrementDistance", 0, 0.25f);
    }

    public void StopDistance()
    {
        CancelInvoke("IncrementDistance");
    }

    void IncrementDistance()
    {
        // distance counts within the current stage and is reset by ChangeStage; wholeDistance
        // keeps growing and becomes the game-over score.
        distance += distanceInc;
        wholeDistance += distanceInc;
        distanceSlider.value = distance;

        if (distance >= maxStageDistance)
        {
            ChangeStage();
        }
    }

    void ChangeStage()
    {
        GameUI.instance.StageCompleteShow();
        distance = 0;
        distanceSlider.value = distance;
        distanceInc = 1;
        maxStageDistance *= 2;
        distanceSlider.maxValue = maxStageDistance;
        // The slider grows 125 units wider with each stage.
        distanceSlider.GetComponent<RectTransform>().sizeDelta += new Vector2(125, 0);

        if (worldType < 2)
        {
            worldType += 1;
        }
       
        player.health = PlayerPrefs.GetInt("Health", 5);
        player.wheelArmor = PlayerPrefs.GetInt("Wheel", 0);
        player.fuel = PlayerPrefs.GetInt("Fuel", 350);
        // Armor is refilled only if the car still has some left; once it reaches zero it stays
        // zero.
        if (player.armor > 0)
        {
            player.armor = PlayerPrefs.GetInt("Armor", 0);
        }

        player.SetBars();
        // Runs after worldType is raised, so speed is 1.025 after the first stage and 1.05 from
        // then on; the wheel bar shows speed minus 0.6, which is 0.45 in world 2.
        player.carSpeed = 1 + worldType * 0.025f;
        player.WheelBar.maxValue = player.carSpeed - 0.6f;
        player.WheelBar.value = player.carSpeed - 0.6f;
    }

    void Update()
    {

    }

    static void AddCoin(GameObject coin)
    {
        coins.Add(coin);
    }

    public static GameObject GetCoin()
    {
        // An inactive coin is reused only when the list holds more than one coin; with zero or one
        // coin a new one is made. The first inactive coin found is turned on and returned.
        if (coins.Count > 1)
        {
            foreach (GameObject coin in coins)
            {
                if (!coin.activeSelf)
                {
                    coin.SetActive(true);
                    return coin;
                }
            }
        }
        GameObject temp = Instantiate(coinPref);
        AddCoin(temp);
        return temp;
    }

    public void ActivateBlock()
    {
        // Keeps drawing random indexes until it finds an inactive block, so the current world's
        // pool needs at least one inactive block.
        while (true)
        {
            int randomBlockNumber = Random.Range(0, objectPool[worldType].levelObjects.Count);
            float randomDistXToLastBlock;
            float randomDistYToLastBlock;

            // In world 2, indexes below 9 form the lower group, with y from -2.45 to -2.4; in
            // other worlds the cutoff is index 4. The rest sit at y -2.25 to -2.1. The horizontal
            // gap is 0.2 to 0.5 in world 2 and 0.2 to 0.35 otherwise.
            if (worldType == 2)
            {
                if (randomBlockNumber < 9)
                {
                    randomDistXToLastBlock = Random.Range(0.2f, 0.5f);
                    randomDistYToLastBlock = Random.Range(-2.45f, -2.4f);
                }
                else
                {
                    randomDistXToLastBlock = Random.Range(0.2f, 0.5f);
                    randomDistYToLastBlock = Random.Range(-2.25f, -2.1f);
                }
            }
            else
            {
                if (randomBlockNumber < 4)
                {
                    randomDistXToLastBlock = Random.Range(0.2f, 0.35f);
                    randomDistYToLastBlock = Random.Range(-2.45f, -2.4f);
                }
                else
                {
                    randomDistXToLastBlock = Random.Range(0.2f, 0.35f);
                    randomDistYToLastBlock = Random.Range(-2.25f, -2.1f);
                }
            }

            Debug.Log("BLOCK ID=" + randomBlockNumber);
            GameObject temp = objectPool[worldType].levelObjects[randomBlockNumber];

            if (!temp.activeInHierarchy)
            {
                Debug.Log("Activated");
                // New x is the previous block's x plus its mesh width plus the gap, for example 10
                // + 6 + 0.3 = 16.3; z is fixed at 84.68.
                temp.transform.position = new Vector3(lastBlockPosition.x + lastBlock.GetComponent<LevelGenerator>().mesh.bounds.size.x + randomDistXToLastBlock, randomDistYToLastBlock, 84.68f);
                // The int range gives 0 or 1, so each placement runs half the time.
                if (Random.Range(0, 2) == 1)
                {
                    // This coin drops at the seam before the new block and uses the old lastBlock,
                    // so it must run before lastBlock is replaced; the other branch drops at the
                    // new block's middle.
                    DropCoin(new Vector3(lastBlockPosition.x + lastBlock.GetComponent<LevelGenerator>().mesh.bounds.size.x, -1.8f, 84.68f));
                    lastBlock = temp;
                    lastBlockPosition = temp.transform.position;
                    temp.SetActive(true);
                }
                else
                {
                    lastBlock = temp;
                    lastBlockPosition = temp.transform.position;
                    temp.SetActive(true);
                    DropCoin(new Vector3(temp.transform.position.x + temp.GetComponent<LevelGenerator>().mesh.bounds.size.x / 2, -1.75f, 84.68f));
                }



                foreach (Transform child in temp.transform)
                {
                    // Only children tagged "Barrel" or "Spikes" are turned back on.
                    if (child.tag == "Barrel" || child.tag == "Spikes" )
                        child.gameObject.SetActive(true);
                   
                }
                ResetZombies(temp);
                break;
            }
        }
    }

    public void DropCoin(Vector3 dropPosition)
    {
        // The roll gives 0, 1 or 2 and only 1 drops a coin, so a third of calls spawn one.
        int randomCoin = Random.Range(0, 3);
        if (randomCoin == 1)
        {
            GameObject coin = GetCoin();
            // Shifts the coin 0 to 0.2 to the right and 0.05 up; the position is set as a local
            // one.
            coin.transform.localPosition = dropPosition + new Vector3(Random.Range(0f, 0.2f), 0.05f);
        }
    }

    void ResetZombies(GameObject block)
    {
        foreach (GameObject z in block.GetComponent<Block>().zombiesList)
        {
            if (z != null)
            {
                // Adds worldType to maxHealth each time the block is reused, so the bonus builds
                // up: three reuses in world 2 add 6.
                z.GetComponent<Zombie>().maxHealth += worldType;
                z.GetComponent<Zombie>().ResetZombie();
            }
        }
    }
}
