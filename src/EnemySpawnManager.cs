/*
 * Sets up a level's spawning in Awake. It takes the level data (the inspector's lvlData in test
 * mode), builds the SADLevelManager, sets the shared count of remaining units, derives the spawn
 * interval and caches spawn points by mission type. startSpawning then runs one coroutine that
 * asks the level manager for enemy ids. spawnEnemy sends each id to a per-mission spawner, which
 * takes positions from cycling point lists. Static enemy and dummy events end the level: the last
 * kill completes it after a delay, and too many PointAtoB escapes kill the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places enemies at level spawn points for StandAndDeliver and PointAtoB missions, and raises
/// OnLevelCompleted or ends the game on kills and escapes.
/// </summary>
public class EnemySpawnManager : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Indexed by the level data's SADLevelPosition in SADSavePoint; PABlevelPositionData is
    /// indexed the same way by PABLevelPosition.
    /// </summary>
    public LevelPositionData[] SADlevelPositionData;
    public LevelPositionData[] PABlevelPositionData;
    /// <summary>
    /// Delay before OnLevelCompleted is raised, both from enemyKilled and from spawnRoutine.
    /// </summary>
    public float levelCompleteOrBossShowDelay;

    public EnemySoldierScript simpleSoldierPrefab;
    public EnemyCommandoScript commandoPrefab;
    public EnemyHUMVScript humVPrefab;
    public EnemyTankScript tankPrefab;
    public EnemyCopterScript helicopterPrefab;
    public GameObject LevelCompleteFailPrefab;

    private LevelManager levelManagerScript;

    // Start points
    private List<GameObject> soldierStartSpawnPointList;
    private List<GameObject> tankStartSpawnPointList;
    private List<GameObject> copterStartSpawnPointList;

    // Exit points
    private List<GameObject> soldierExitSpawnPointList;
    private List<GameObject> tankExitSpawnPointList;
    private List<GameObject> copterExitSpawnPointList;

    public LevelData lvlData;
    public HudScript hud;
    public static event System.Action OnLevelCompleted;

    /// <summary>
    /// Only spawnRoutine waits this long before its first spawn; the mission coroutines use the
    /// level's startDelay.
    /// </summary>
    private float mStartSpawnDelay = 3.0f;
    /// <summary>
    /// Reset in Awake to levelTime divided by total enemies, e.g. 120 and 40 give a spawn every 3
    /// seconds.
    /// </summary>
    private float spawnTimer = 1.0f;

    private SADLevelManager sadLvlManager;
    #endregion

    private int spc;    // Soldier start point counter
    private int tpc;    // Tank start point counter
    private int cpc;    // Copter start point counter

    private int espc;    // Soldier end point counter
    private int etpc;   // Tank end point counter
    private int ecpc;   // Copter end point counter


    public PlayerScript player;

    #region Event Functions
    /// <summary>
    /// The events are static, so subscribing here and removing in OnDisable stops a disabled
    /// manager from still handling kills and escapes.
    /// </summary>
    private void OnEnable()
    {
        EnemyScript.OnEnemyExit += enemyExitPAB;
        EnemyScript.OnEnemyKilled += enemyKilled;
        FiringRangeDummy.OnDummyHit += onDummyHit;
    }

    private void OnDisable()
    {
        EnemyScript.OnEnemyExit -= enemyExitPAB;
        EnemyScript.OnEnemyKilled -= enemyKilled;
        FiringRangeDummy.OnDummyHit -= onDummyHit;

    }


    /// <summary>
    /// Each escape is counted, even once the player is dead, but the HUD update is skipped then.
    /// With PABEscapeCount 3, the third escape applies 999999 damage and ends gameplay.
    /// </summary>
    void enemyExitPAB()
    {
        if (!LMC.gameplayOver)
        {
            LMC.g_enemiesEscaped++;
            if (player.isPlayerDead())
            {
                return;
            }
            if (LMC.g_enemiesEscaped >= LMC.currentLevelData.PABEscapeCount)
            {
                player.setDamage(999999);
                LMC.gameplayOver = true;
            }
            hud.updateHUD();
        }
    }

    /// <summary>
    /// gameplayOver is set as soon as the remaining count reaches zero, so later kills don't
    /// schedule showLevelComplete again.
    /// </summary>
    void enemyKilled()
    {
        int totalEnemy = getLevelManager().getTotalEnemies();
        int remainingEnemy = LMC.g_enemyUnitsRemaining;

        if (!LMC.gameplayOver && LMC.g_enemyUnitsRemaining <= 0)
        {
            Invoke("showLevelComplete", levelCompleteOrBossShowDelay);
            LMC.gameplayOver = true;
        }
    }
    void onDummyHit()
    {
        // A firing-range dummy hit runs the same completion check as an enemy kill.
        enemyKilled();
    }

    void Awake()
    {
        // In test mode the inspector's level data replaces the current one; this has to happen
        // before SADLevelManager is built from it.
        if (LMC.isTestMode)
        {
            LMC.currentLevelData = this.lvlData;
        }
        sadLvlManager = new SADLevelManager(LMC.currentLevelData);
        levelManagerScript = new LevelManager();

        LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies();

        spawnTimer = ((LMC.currentLevelData.levelTime) / (sadLvlManager.getTotalEnemies()));

        createPools();

        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                {
                    saveSpawnPoints(LMC.currentLevelData.SADLevelPosition);
                }
                break;

            case LevelData.MissionType.PointAtoB:
                {
                    saveSpawnPoints(LMC.currentLevelData.PABLevelPosition);
                }
                break;
        }
    }

    void createPools()
    {
    }

    #endregion

    #region Core Functions
    /// <summary>
    /// Coroutines start by name, so renaming SADSpawnRoutine or PointAtoBpawnRoutine makes this
    /// start nothing without a compile error. A mission type matched by neither case starts no
    /// spawning.
    /// </summary>
    public void startSpawning()
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                {
                    StartCoroutine("SADSpawnRoutine");
                }
                break;

            case LevelData.MissionType.PointAtoB:
                {
                    StartCoroutine("PointAtoBpawnRoutine");
                }
                break;
        }
    }

    /// <summary>
    /// Spawns from levelManagerScript ids at random gaps of 3.00 to 5.50 seconds (300 to 550
    /// divided by 100). Once no units remain, it raises OnLevelCompleted itself after the delay.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused())
            {
                spawnEnemy(levelManagerScript.generateEnemySpawnId());
                spawnTimer = Methods.getRandomNumber(300, 550) / 100f;
            }
            yield return new WaitForSeconds(spawnTimer);
        }
        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);

        if ((OnLevelCompleted != null))
        {
            OnLevelCompleted();
        }
    }

    void showLevelComplete()
    {
        if ((OnLevelCompleted != null))
        {
            OnLevelCompleted();
        }
    }

    /// <summary>
    /// While paused, no enemy spawns but the wait still passes. Spawning ends when units run out;
    /// the last kill raises OnLevelCompleted (enemyKilled).
    /// </summary>
    IEnumerator SADSpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused())
            {
                // Waits the fixed spawnTimer from Awake between tries.
                spawnEnemy(sadLvlManager.generateSADEnemyId());
            }

            yield return new WaitForSeconds(spawnTimer);

        }
    }

    IEnumerator PointAtoBpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        // Never ends on its own. Once gameplay is over it keeps waiting but spawns nothing, and it
        // holds at most 12 units counted in the scene.
        while (true)
        {
            if (!Methods.isPaused() && !LMC.gameplayOver && LMC.totalEnemyUnitsInScene < 12)
            {
                spawnEnemy(sadLvlManager.generatePABEnemyId());
                LMC.totalEnemyUnitsInScene++;
            }

            yield return new WaitForSeconds(spawnTimer);
        }
    }

    void spawnEnemy(int pEnemyType)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                {
                    spawnEnemySAD(pEnemyType);
                }
                break;

            case LevelData.MissionType.PointAtoB:
                {
                    spawnEnemyPAB(pEnemyType);
                }
                break;
        }
    }

    void spawnEnemySAD(int pEnemyType)
    {
        // Id 404 means nothing to spawn this tick.
        if (pEnemyType == 404)
        {
            return;
        }
        // Mapping (EnemyDO.Type order): -1 spawns a squad, 0 soldier, 1 commando, 2 HUMV, 3 tank, 4 helicopter.
        switch (pEnemyType + 1)
        {
            case 0:
                // Each squad member goes back through spawnEnemy, and the loop stops once
                // Constants.totalSpawn exceeds the level total. A squad of {0,0,1} yields two
                // soldiers and a commando.
                int[] typeArray = levelManagerScript.getEnemySquad();
                for (int i = 0; i < typeArray.Length; i++)
                {
                    if (Constants.totalSpawn > levelManagerScript.getCurrentLevelTotalEnemies())
                    {
                        break;
                    }
                    spawnEnemy(typeArray[i]);
                }
                break;

            case 1:
                EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                soldier.playStepSound();
                soldier.onSoldierSpawnSAD(sadLvlManager.getEnemyData(pEnemyType));
                break;

            case 2:
                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                commando.onRocketSpawnSAD(sadLvlManager.getEnemyData(pEnemyType));
                break;

            case 3:
                // HUMVs and tanks share the tank start points; commandos share the soldier ones.
                EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                humv.onHUMVSpawnSAD(sadLvlManager.getEnemyData(pEnemyType));

                break;

            case 5:
                EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                copter.onCopterSpawnSAD(sadLvlManager.getEnemyData(pEnemyType));
                break;

            case 4:
                EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                tank.onTankSpawnSAD(sadLvlManager.getEnemyData(pEnemyType));
                break;
        }
    }

    /// <summary>
    /// Every spawn draws one start and one exit from the same kind's lists. These lists are built
    /// equal in length, so the i-th start stays paired with the i-th exit.
    /// </summary>
    void spawnEnemyPAB(int pEnemyType)
    {
        if (pEnemyType == 404)
        {
            return;
        }
        // Same mapping as StandAndDeliver, but there is no squad case here, so -1 spawns nothing.
        switch (pEnemyType + 1)
        {
            case 1:
                EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                soldier.playStepSound();
                soldier.onSoldierSpawnPAB(sadLvlManager.getEnemyData(pEnemyType), getSoldierExitFixedSpawnPoint());
                break;

            case 2:
                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                commando.onRocketSpawnPAB(sadLvlManager.getEnemyData(pEnemyType), getSoldierExitFixedSpawnPoint());
                break;

            case 3:
                EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                humv.onHUMVSpawnPAB(sadLvlManager.getEnemyData(pEnemyType), getTankExitFixedSpawnPoint());
                break;

            case 5:
                EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                copter.onCopterSpawnPAB(sadLvlManager.getEnemyData(pEnemyType), getCopterExitFixedSpawnPoint());
                break;

            case 4:
                EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                tank.onTankSpawnPAB(sadLvlManager.getEnemyData(pEnemyType), getTankExitFixedSpawnPoint());
                break;
        }
    }
    #endregion

    #region Helping Methods

    /// <summary>
    /// Cycles through the list: with three points it returns 0, 1, 2, 0, and so on. An empty list
    /// throws. The other five point getters work the same way, each with its own counter.
    /// </summary>
    Vector3 getSoldierStartFixedSpawnPoint()
    {
        if (spc == soldierStartSpawnPointList.Count)
            spc = 0;

        return soldierStartSpawnPointList[spc++].transform.position;


    }

    Vector3 getTankStartFixedSpawnPoint()
    {
        if (tpc == tankStartSpawnPointList.Count)
            tpc = 0;

        return tankStartSpawnPointList[tpc++].transform.position;


    }

    Vector3 getCopterStartFixedSpawnPoint()
    {
        if (cpc == copterStartSpawnPointList.Count)
            cpc = 0;
        return copterStartSpawnPointList[cpc++].transform.position;
    }

    Transform getSoldierExitFixedSpawnPoint()
    {
        if (espc == soldierExitSpawnPointList.Count)
            espc = 0;

        return soldierExitSpawnPointList[espc++].transform;
    }

    Transform getTankExitFixedSpawnPoint()
    {
        if (etpc == tankExitSpawnPointList.Count)
            etpc = 0;

        return tankExitSpawnPointList[etpc++].transform;
    }

    Transform getCopterExitFixedSpawnPoint()
    {
        if (ecpc == copterExitSpawnPointList.Count)
            ecpc = 0;

        return copterExitSpawnPointList[ecpc++].transform;
    }


    private void saveSpawnPoints(int lvlPos)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                {
                    SADSavePoint(lvlPos);
                }
                break;

            case LevelData.MissionType.PointAtoB:
                {
                    PABSavePoint(lvlPos);
                }
                break;
        }
    }

    private void SADSavePoint(int lvlPos)
    {
        soldierStartSpawnPointList = new List<GameObject>();
        // Takes each parent's direct children, in hierarchy order, as start points.
        // StandAndDeliver builds no exit lists.
        foreach (Transform t in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform)
        {
            soldierStartSpawnPointList.Add(t.gameObject);
        }

        tankStartSpawnPointList = new List<GameObject>();
        foreach (Transform t in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform)
        {
            tankStartSpawnPointList.Add(t.gameObject);
        }

        copterStartSpawnPointList = new List<GameObject>();
        foreach (Transform t in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform)
        {
            copterStartSpawnPointList.Add(t.gameObject);
        }
    }

    private void PABSavePoint(int lvlPos)
    {
        #region SolderSetup
        soldierStartSpawnPointList = new List<GameObject>();

        soldierExitSpawnPointList = new List<GameObject>();

        // Each parent needs children named Start and Exit; if one is missing, Find returns null
        // and reading gameObject throws.
        GameObject startPoints = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.Find("Start").gameObject;

        GameObject exitPoints = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(startPoints, exitPoints, soldierStartSpawnPointList, soldierExitSpawnPointList);
        #endregion

        #region TankSetup
        tankStartSpawnPointList = new List<GameObject>();
        tankExitSpawnPointList = new List<GameObject>();

        startPoints = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.Find("Start").gameObject;
        exitPoints = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(startPoints, exitPoints, tankStartSpawnPointList, tankExitSpawnPointList);
        #endregion

        #region CopterSetup
        copterStartSpawnPointList = new List<GameObject>();
        copterExitSpawnPointList = new List<GameObject>();

        startPoints = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.Find("Start").gameObject;
        exitPoints = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(startPoints, exitPoints, copterStartSpawnPointList, copterExitSpawnPointList);
        #endregion


    }

    private void saveStartAndExitPoints(GameObject start, GameObject exit, List<GameObject> startList, List<GameObject> endList)
    {
        // The Start child count sets how many pairs are read, looked up by name: three children
        // means s0, s1, s2 and e0, e1, e2. Extra exit children are ignored, and a missing name
        // throws.
        for (int i = 0; i < start.transform.childCount; i++)
        {
            startList.Add(start.transform.Find("s" + i).gameObject);
            endList.Add(exit.transform.Find("e" + i).gameObject);
        }

    }

    #endregion

    /// <summary>
    /// Returns the SADLevelManager that enemyKilled asks for total enemies.
    /// </summary>
    public SADLevelManager getLevelManager()
    {
        return sadLvlManager;
    }
}
