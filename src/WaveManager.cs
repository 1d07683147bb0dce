using UnityEngine;

[System.Serializable()]
public class WaveManager : MonoBehaviour
{
    public GameObject[] SpawnerList;

    public int WaveNum;

    public int NumEnemyMaxInScene = 5;
    private int NumEenemy;

    public int[] NumEenemyWave;
    public int NumEnemyInWaveMax;

    private Spawner[] spawner;

    public float TimeSpawn = 3;
    public float TimeBeforeStartWave = 7;

    private float timetemp = 0;

    bool spawnenable = false;

    public virtual void Start()
    {
        timetemp = Time.time;
        spawnenable = true;
        // WaveNum starts at 1, so entry 0 of NumEenemyWave is never read.
        WaveNum = 1;
        spawner = new Spawner[SpawnerList.Length];
        
        for (var i = 0; i < SpawnerList.Length; i++)
        {
            spawner[i] = SpawnerList[i].gameObject.GetComponent(typeof(Spawner)) as Spawner;
        }
    }

    public virtual void Update()
    {
        if (spawnenable)
        {
            // Past the end of NumEenemyWave the last cap read stays in force.
            if (WaveNum < NumEenemyWave.Length)
            {
                NumEnemyInWaveMax = NumEenemyWave[WaveNum];
            }

            bool spawnisready = false;

            GameObject[] Enimies = GameObject.FindGameObjectsWithTag("Enemy");

            // Once the wave is spent and cleared, the next one starts TimeBeforeStartWave seconds
            // later, its first spawn coming TimeSpawn after that as in the first wave.
            if (NumEenemy >= NumEnemyInWaveMax && Enimies.Length == 0)
            {
                WaveNum++;
                NumEenemy = 0;
                timetemp = Time.time + TimeBeforeStartWave;
            }
            
            // The timer restarts from the current time, so at most one spawn round runs per
            // TimeSpawn seconds.
            if (Time.time > timetemp + TimeSpawn)
            {
                spawnisready = true;
                timetemp = Time.time;
            }

            int enemyalive = Enimies.Length;

            if (spawnisready)
            {
                for (var i = 0; i < this.spawner.Length; i++)
                {
                    
                    // enemyalive is raised locally because the tag search ran before this round;
                    // each spawner adds at most one enemy per round.
                    if (enemyalive < NumEnemyMaxInScene && NumEenemy < NumEnemyInWaveMax)
                    {
                        ObjectPoolExtensions.Spawn<Spawner>(spawner[i]);

                        NumEenemy = NumEenemy + 1;
                        enemyalive = enemyalive + 1;
                    }

                } 
            }            
        }        
    }

    public virtual void  Main (){
    }
}
