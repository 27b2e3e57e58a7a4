/*
 * Drives enemy waves by cycling through normal, horde, boss and quiet states each frame, and keeps
 * a per-type object pool so enemies are reused instead of created anew. initialize must run before
 * Update does anything: it fills the pools, applies story-mode difficulty, and builds the state
 * duration and action tables indexed by the state constants. Update runs the current state's
 * action, advances the state timer and moves on once the time is up and, for horde and boss, once
 * no spawned enemies remain. SpawnEnemy takes objects out of a pool, Free puts them back, and
 * enemiesSpawned counts those in play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnemySpawn : MonoBehaviour {

	public static string DebugString;

	[Header("Prefabs")]
	public GameObject[] EnemyPrefab = new GameObject[3];
	[Header("Horde Settings")]
	public float quietTime = 8;
	public float bossFightTimeDuration = 15;
	[Header("Chance To Spawn")]
	public float[] chance = { .7f, .2f, .1f ,.1f};

	public float DefaultEnemyY = -2.370101f;
	[Header("Chance To Spawn in Horde")]
	public float[] chanceHorde = { .7f, .2f, .1f, .1f};

	[Header("Pools")]
	public int[] MaxEnemyPoolSize = { 5, 5, 3, 5 };
	/// <summary>
	/// Active enemies per type, raised by SpawnEnemy and SpawnBasicEnemyTest and lowered by Free;
	/// checkAliveZombies sums it to decide when horde and boss states may end.
	/// </summary>
	private int[] enemiesSpawned = new int[4];

	public bool Spawning = true;
	public GameObject HugeWaveText;
	[Space(5)]
	public string hordeMessage;
	public string quietMessage;
	public string startNextRoundMessage;

	private static EnemySpawn instance;
	public const string TAG = "EnemySpawn";
	private bool initialized = false;

	private static Vector3 InvalidPosition = new Vector3(-1, -1, -1);

	private float time;
	public bool inHorde;
	private float lastCountDownTime;
	public float normalTimeDuration;
	public float hordeTimeDuration;
	private float[] stateDuration;

	[Space(2)]
	[Header("Percentage Spawn Increased")]
	public float percentSpawnIncreased;

	[Header("Settings")]
	[Space(5)]
	public float SpawnDelay;
	public float SpawnDelayInHorde;

	/// <summary>
	/// Not read anywhere.
	/// </summary>
	private float chanceToBeUltra = .4f;

	[Header("Delay to start spawning")]
	public float SpawnFatSinceLevel;

	[Header("Spawn Position")]
	public Transform SpawnPositionA;
	public Transform SpawnPositionB;
	private bool turn = false;

	private bool testScene = false;
	private int hordeNumber;
	private bool spawningDisabled;
	private bool bossFight;

	private float lastSpawnTime;
	private float gameTime;
	private float lastHordeTime;

	private List<List<GameObject>> enemyPool = new List<List<GameObject>>();
	/// <summary>
	/// Amount the next growth of each pool adds; it starts at MaxEnemyPoolSize and doubles after
	/// each growth, so a pool of 5 grows by 5, then 10, then 20.
	/// </summary>
	private int[] poolSize = new int[4];

	public const int NormalState = 0;
	public const int HordeState = 1;
	public const int BossState = 2;
	public const int QuietState = 3;
	private int stateIndex;
	private float currentStateTime;
	private Action<object>[] stateAction;

	private int countDown = 3;
	private float updateText = 2;

    [Header("Spawn Story")]
    public AnimationCurve DifficultyInStory;
    public float StorySpawnMin;
    public float StorySpawnMax;
    public float StorySpawnHordeMin;
    public float StorySpawnHordeMax;

    /// <summary>
    /// Get returns whichever EnemySpawn was constructed last.
    /// </summary>
    public EnemySpawn() {
		instance = this;
	}

    public static EnemySpawn Get() {
        return instance;
    }

    public List<List<GameObject>> EnemyPool {
        get {
            return enemyPool;
        }
        set {
            enemyPool = value;
        }
    }

    public void initialize() {
        GameController.Get().OnPlayerDeath += onPlayerDeath;
        GameController.Get().OnGameEnd += onGameEnd;

        tempVec = SpawnPositionA.position;
        tempVec.y = DefaultEnemyY;

        // Pool index equals prefab index, so EnemyPrefab must line up with the type values cast to
        // int in SpawnEnemy and Free, and MaxEnemyPoolSize, poolSize and enemiesSpawned need an
        // entry for every prefab.
        for (int i = 0; i < EnemyPrefab.Length; i++) {
            List<GameObject> pool = new List<GameObject>();
            growPool(pool, EnemyPrefab[i], MaxEnemyPoolSize[i]);
            poolSize[i] = MaxEnemyPoolSize[i];
            enemyPool.Add(pool);
        }

        if (SessionData.Instance.gameType == SessionData.GameTypes.Story) {
            // The curve maps level progress to p and both delays are interpolated from it, e.g. p
            // of 0.5 with StorySpawnMin 3 and StorySpawnMax 1 gives a SpawnDelay of 2.
            float p = DifficultyInStory.Evaluate(SessionData.Instance.ActualLevelTotalProgress);
            SpawnDelay = Mathf.Lerp(StorySpawnMin, StorySpawnMax, p);
            SpawnDelayInHorde = Mathf.Lerp(StorySpawnHordeMin, StorySpawnHordeMax, p);
            // From story level 3 on, big enemies may appear from the start, since a hordeNumber of
            // 0 already meets the threshold.
            if (SessionData.Instance.ActualStoryLevel >= 3) {
                SpawnFatSinceLevel = 0;
            }
        }
        stateIndex = NormalState;
        GameController.Get().SoundController.NormalTime();

        // Order must match the state constants, since stateIndex indexes both this table and
        // stateAction.
        stateDuration = new float[] { normalTimeDuration, hordeTimeDuration, bossFightTimeDuration, quietTime };
        stateAction = new Action<object>[4];
        stateAction[NormalState] = param => { NormalStateAction(param); };
        stateAction[HordeState] = param => { HordeStateAction(param); };
        stateAction[BossState] = param => { EnemyBossFightStateAction(param); };
        stateAction[QuietState] = param => { QuietStateAction(param); };
        initialized = true;
    }

    private void NormalStateAction(object param) {
        // currentStateTime is 0 only on the first frame a state runs, because Update calls the
        // action before adding deltaTime, so this block acts as the state's entry step.
        if (currentStateTime == 0) {
            GameController.Get().SoundController.RoundStart();
            resumeSpawn();
            countDown = 3;
            inHorde = false;
        }
        if (Spawning) {
            spawnEnemy();
        }
    }

    private void ActivateText(string message, float speed, int size) {
        HugeWaveText.SetActive(true);
        HugeWaveText.GetComponent<Text>().text = message;
        HugeWaveText.GetComponent<Text>().fontSize = size;
        Animator animator = HugeWaveText.GetComponent<Animator>();
        animator.speed = speed;
        animator.SetTrigger("show");
    }

    private void growPool(List<GameObject> pool, GameObject prefab, int size) {
        for (int i = 0; i < size; i++) {
            GameObject instance = Instantiate(prefab, InvalidPosition, Quaternion.identity);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            instance.name = "Enemy";
            instance.GetComponent<EnemyAI>().SpawnSource = this;
            pool.Add(instance);
        }
    }

    private void HordeStateAction(object param) {
        if (currentStateTime == 0) {
            ActivateText(hordeMessage, 1.2f, 102);
            resumeSpawn();
            hordeNumber++;
            inHorde = true;
        }
        // Once the horde time is up spawning stops, but Update holds the state until every spawned
        // enemy has been freed.
        if (currentStateTime >= hordeTimeDuration) {
            stopSpawn();
        }
        if (Spawning) {
            spawnEnemy();
        }
    }

    private void EnemyBossFightStateAction(object param) {
        // Spawns the single Ultra enemy on entry only if the field is clear; bossFight stops it
        // spawning twice and is cleared when the quiet state starts.
        if (currentStateTime == 0 && checkAliveZombies() == 0 && !bossFight) {
            GameController.Get().SoundController.RoundEndHorde();
            SpawnEnemy((int)EnemyTypes.Ultra);
            bossFight = true;
        }
    }

    private void QuietStateAction(object param) {
        if (currentStateTime == 0) {
            bossFight = false;
            ActivateText(quietMessage, 2, 130);
            // Each quiet phase shortens both delays by percentSpawnIncreased percent, e.g. 10
            // turns a 2 second delay into 1.8.
            SpawnDelay -= ((percentSpawnIncreased * SpawnDelay) / 100);
            SpawnDelayInHorde -= ((percentSpawnIncreased * SpawnDelayInHorde) / 100);
            stopSpawn();
        }
    }

    private void stopSpawn() {
        Spawning = false;
    }

    private void resumeSpawn() {
        Spawning = true;
    }

    private int checkAliveZombies() {
        int spawnedEnemies = 0;
        for (int i = 0; i < EnemyPrefab.Length; i++) spawnedEnemies += enemiesSpawned[i];
        return spawnedEnemies;
    }

	void Update () {
        // Pausing skips the state action and also freezes the state timer.
        if (!initialized) return;
        if (GameController.Get().IsPaused) {
            return;
        }

		stateAction[stateIndex](null);

		currentStateTime += Time.deltaTime;

		// After 3.4 seconds of quiet, countDown drops by one every updateText seconds.
		if (stateIndex == QuietState && currentStateTime > 3.4 && (Time.timeSinceLevelLoad - lastCountDownTime) > updateText) {
            lastCountDownTime = Time.timeSinceLevelLoad;
			countDown--;
		}

		if (currentStateTime >= stateDuration[stateIndex]) {
            // Horde and boss states finish only when their time is up and no enemies remain;
            // normal and quiet finish on time alone.
            if (stateIndex != HordeState || stateIndex == HordeState && checkAliveZombies() == 0) {
                if (stateIndex != BossState || stateIndex == BossState && checkAliveZombies()==0) {
                   
                    stateIndex++;
                    if (stateIndex >= stateDuration.Length) {
                        stateIndex = NormalState;
                    }

                    // Leaving normal with no enemies left skips the horde and goes straight to the
                    // boss state.
                    if (stateIndex == HordeState && checkAliveZombies() == 0) {
                        stateIndex = BossState;
                    }else if (stateIndex == QuietState && checkAliveZombies() == 0) {
                        if (SessionData.Instance.gameType == SessionData.GameTypes.Story) Invoke("LevelWin", 0);
                        GameController.Get().SoundController.RoundEndBoss();
                    }

                    currentStateTime = 0;
                }
            }
		}
	}

    private void LevelWin() {
        GameController.Get().InitGameOver(true);
    }

	private void spawnEnemy() {
	    if (spawningDisabled) return;
		float ct = Time.timeSinceLevelLoad;
		// At most one enemy per delay. The roll picks a type by cumulative chance: with defaults
		// 0.7, 0.2, 0.1 a roll of 0.85 gives Fast, while a roll above the sum of the three spawns
		// nothing but still restarts the delay.
		if (ct - lastSpawnTime > (inHorde ? SpawnDelayInHorde : SpawnDelay)) {
			float roll = UnityEngine.Random.Range(0f, 1f);
			float actualChance = inHorde ? chanceHorde[0] : chance[0];
			float actualChance2 = inHorde ? chanceHorde[1] : chance[1];
			float actualChance3 = inHorde ? chanceHorde[2] : chance[2];
			if (roll <= actualChance) {
				SpawnEnemy((int)EnemyTypes.Basic);
			} else if (roll > actualChance && roll <= actualChance + actualChance2) {
				SpawnEnemy((int)EnemyTypes.Fast);

            } else if (roll > actualChance + actualChance2 && roll <= actualChance + actualChance2 + actualChance3) {
                // Big enemies wait until hordeNumber reaches SpawnFatSinceLevel; before that this
                // slot yields a Basic.
                if (hordeNumber >= SpawnFatSinceLevel) {
                    SpawnEnemy((int)EnemyTypes.Big);
                }
                else {
                    SpawnEnemy((int)EnemyTypes.Basic);
                }
            }
			lastSpawnTime = ct;
		}
	}

	private void setY(GameObject obj) {
		Vector3 aux = obj.transform.position;
		aux.y = DefaultEnemyY;
		obj.transform.position = aux;
	}


    private static Vector3 tempVec = new Vector3();

    public void SpawnEnemy(int i) {
        // An empty pool first grows by poolSize[i] inactive objects so there is always one to
        // take.
        if (enemyPool[i].Count == 0) {
            growPool(enemyPool[i], EnemyPrefab[i], poolSize[i]);
            poolSize[i] *= 2;
        }
        GameObject Enemy = enemyPool[i][0];
        AddRandomValues(Enemy);

        enemyPool[i].RemoveAt(0);
        // Spawn sides alternate; the first spawn uses SpawnPositionB since turn starts false.
        if (turn) {
            Enemy.transform.position = SpawnPositionA.position;
        } else {
            Enemy.transform.position = SpawnPositionB.position;
        }
        turn = !turn;
        setY(Enemy);
        Enemy.GetComponent<EnemyAI>().SetBigAnimations();
        Enemy.SetActive(true);
        Enemy.GetComponent<EnemyAI>().Flip();
        Enemy.GetComponent<EnemyAI>().Revive();
        enemiesSpawned[i]++;
    }

    /// <summary>
    /// Grows an empty pool as SpawnEnemy does, but skips its scaling, Y placement and revive.
    /// </summary>
    public void SpawnBasicEnemyTest() {
        if (enemyPool[0].Count == 0) {
            growPool(enemyPool[0], EnemyPrefab[0], poolSize[0]);
            poolSize[0] *= 2;
        }
        GameObject Enemy = enemyPool[0][0];
        enemyPool[0].RemoveAt(0);
        Enemy.transform.position = SpawnPositionA.position;
        Enemy.SetActive(true);
        Enemy.GetComponent<EnemyAI>().Flip();
        enemiesSpawned[0]++;
    }

    /// <summary>
    /// The pool is chosen by the enemy's EnemyType, so that value must match the prefab index it
    /// was spawned from.
    /// </summary>
    public void Free(EnemyAI enemy) {
        enemy.gameObject.SetActive(false);
        enemy.gameObject.transform.position = InvalidPosition;
        enemy.Reset();
        int index = (int) enemy.EnemyType;
        enemyPool[index].Add(enemy.gameObject);
        enemiesSpawned[index]--;
    }

    private void onPlayerDeath(object source, EventArgs args) {
        // spawningDisabled is not cleared here, so spawnEnemy spawns nothing after the player
        // dies, even when a later state sets Spawning again.
        spawningDisabled = true;
        Spawning = false;
    }

    private void onGameEnd(object source, EventArgs args) {
        gameObject.SetActive(false);
    }

    private void AddRandomValues(GameObject Enemy) {
        // Both x and y scale are set to one random value within 0.03 of the object's current x
        // scale.
        tempVec = Enemy.transform.localScale;
        float desp = UnityEngine.Random.Range(tempVec.x + .03f, tempVec.x - .03f);
        tempVec.x = desp;
        tempVec.y = desp;
        Enemy.transform.localScale = tempVec;
    }
}
