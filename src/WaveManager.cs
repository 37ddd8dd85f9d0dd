/*
 * Spawns enemy waves: whenever enemiesRemaining falls to zero, Update calls SpawnEnemies, which
 * sets the count for the current wave, spawns it and moves waveNumber on. Other code lowers the
 * count through DecreaseEnemies. Waves 0–2 use tutorial sizes, wave 3 uses the normal size, and
 * wave 4 ends the stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaveManager : MonoBehaviour
{
    [SerializeField] public GameObject Snips;
    [SerializeField] public GameObject Hops;
    [SerializeField] public GameObject Mantis;

    private GameObject EnemyToSpawn;

    private int enemiesRemaining;
    private int waveNumber;
    private int numOfEnemies;
    private int EnemySpawnPt;

    [SerializeField] public int numOfEnemyinTut;
    [SerializeField] public int numOfEnemyNorm;

    [SerializeField] public Transform[] spawnPoints;

    private void Start() {
        waveNumber= 0;
        enemiesRemaining= 0;
    }

    private void Update() {

        // Start zeroes the count, so wave 0 spawns on the first frame. After wave 4 no case
        // matches, and this call repeats every frame with nothing spawned.
        if(enemiesRemaining <= 0) {

            SpawnEnemies();
        }
    }

    public void SpawnEnemies() {
        
        switch (waveNumber) {

            //Tutorial Spawning
            case 0: 
                numOfEnemies = numOfEnemyinTut;
                enemiesRemaining = numOfEnemies;
                SpawnSingle(Mantis);
                break;

            case 1:
                numOfEnemies = numOfEnemyinTut + 1;
                enemiesRemaining = numOfEnemies;
                SpawnOrdered();
                break;

            case 2:
                numOfEnemies = numOfEnemyinTut + 2;
                enemiesRemaining = numOfEnemies;
                SpawnOrdered();
                break;

            //Normal Mode
            case 3:
                
                numOfEnemies = numOfEnemyNorm;
                enemiesRemaining = numOfEnemies;
                SpawnOrdered();
                break;

            case 4:
                // The stage clear loads here only when the active scene is not build index 3.
                if(SceneManager.GetActiveScene().buildIndex != 3) {

                    SceneManagerScript.Instance.LoadStageClear();
                }
                break;
        }

        waveNumber++;
    }

    public void SpawnSingle(GameObject enemy) {

        // Places one enemy per spawn point in order, so spawnPoints needs at least numOfEnemies
        // entries.
        for(int x = 0; x < numOfEnemies; x++) {

            Instantiate(enemy, spawnPoints[x].position, spawnPoints[x].rotation);
        }
    }

    public void SpawnOrdered() {

        // The first three slots are fixed, with Mantis at point 0, Snips at 1 and Hops at 2, and
        // later slots are random. With numOfEnemyinTut of 3, wave 1 spawns these three plus one
        // random enemy.
        for(int x = 0; x < numOfEnemies; x++) {
            
            switch (x) {

                case 0:
                    Instantiate(Mantis, spawnPoints[x].position, spawnPoints[x].rotation);
                    break;

                case 1:
                    Instantiate(Snips, spawnPoints[x].position, spawnPoints[x].rotation);
                    break;

                case 2:
                    Instantiate(Hops, spawnPoints[x].position, spawnPoints[x].rotation);
                    break;

                default:
                    
                    RandomiseEnemy();
                    Instantiate(EnemyToSpawn, spawnPoints[EnemySpawnPt].position, spawnPoints[EnemySpawnPt].rotation);
                    break;
            }
        }
    }

    public void RandomiseEnemy() {

        // Integer Random.Range excludes its max, so the type is 0–2 and the spawn point is 0–4; a
        // random spawn can share a point with another enemy.
        int randomEnemy = Random.Range(0, 3);
        EnemySpawnPt = Random.Range(0, 5);

        switch (randomEnemy) {

            case 0:
                EnemyToSpawn = Mantis;
                break;

            case 1:
                EnemyToSpawn = Snips;
                break;


            case 2:
                EnemyToSpawn = Hops;
                break;
        }
    }

    public void DecreaseEnemies() {
        enemiesRemaining--;
    }
}
