/*
 * Test controls for spawning basic enemies at LocationToSpawn, either once per button press or
 * every second while autoSpawn is on. Both EnemySpawn positions are redirected to that location.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSpawn : MonoBehaviour
{
    public Transform LocationToSpawn;
    public Text value;



    public bool autoSpawn;
    public Text autoSpawnTimerText;

    public GameObject CheckBox;
    public GameObject TimerInput;
    /// <summary>
    /// Starting at 1 means the first automatic spawn waits until Time.time passes one second.
    /// </summary>
    public float lastSpawnTime = 1f;



    bool onof = true;
    // Update is called once per frame
    void Update()
    {

        // lastSpawnTime holds the next spawn time, one second after each spawn.
        if (autoSpawn)
        {
            if (Time.time > lastSpawnTime)
            {
                SpawnTesting();
                lastSpawnTime = Time.time + 1f;
            }
        }

    }

   public void SpawnTesting()
    {
        EnemySpawn.Get().SpawnPositionA = LocationToSpawn;
        EnemySpawn.Get().SpawnPositionB = LocationToSpawn;
        EnemySpawn.Get().SpawnBasicEnemyTest();

    }
    
     public void AutoSpawn()
    {
        if (onof)
        {
            EnemySpawn.Get().SpawnPositionA = LocationToSpawn;
            EnemySpawn.Get().SpawnPositionB = LocationToSpawn;
            EnemySpawn.Get().Spawning = false;
        }
    }

    public void CheckBoxTrue()
    {
        autoSpawn = onof;
        CheckBox.SetActive(onof);
        AutoSpawn();
        // onof flips after use, so calls alternate. The first call turns auto spawn and the
        // checkbox on, redirects EnemySpawn and turns its own Spawning off. The next call turns
        // both off and leaves EnemySpawn as it is.
        onof = !onof;
    }
}
