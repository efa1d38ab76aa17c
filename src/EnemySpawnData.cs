/*
 * Holds a fixed table of per-level enemy spawn settings and picks the entry for the level saved in
 * player preferences. The constructor fills a list with 33 EnemySpawnProperties objects, one per
 * level, in ascending level order. GetLevelProperties asks GetCurrentLevelFromPrefs for the saved
 * level number and uses that number minus one as a list index. Across the table, the starting
 * enemy count and extra enemies per wave grow while the SpawnWait and WaveWait values shrink. Each
 * lookup rereads preferences, so changing the saved level between calls changes the result.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nothing is cached statically, so each new EnemySpawnData rebuilds the whole 33-entry table in
/// its constructor.
/// </summary>
public class EnemySpawnData
{
    /// <summary>
    /// Position in the list, not LevelNumber, decides which entry a level gets: index 0 is level 1
    /// and index 32 is level 33. Any insert, removal or reorder must keep entry i at LevelNumber i
    /// + 1, or lookups return another level's settings.
    /// </summary>
    private List<EnemySpawnProperties> enemySpawnList;

    /// <summary>
    /// Fills the table with literal values only and reads no preferences, so construction works
    /// before any level has been saved.
    /// </summary>
    public EnemySpawnData()
    {
        // The entries follow several trends to keep in mind when tuning. StartEnemyCount climbs
        // from 1 at level 1 to 10 at level 10, holds at 10 through level 23, then reaches 13 by
        // level 30. ExtraEnemiesPerWave stays 0 up to level 10 and rises to 10 by level 31.
        // SpawnWait falls from 10 to 2, and so does WaveWait. StartWait is 5 for levels 1 and 2
        // and 2 afterwards. RandomSpawnPositions is true in every entry.
        enemySpawnList = new List<EnemySpawnProperties>();
        //Level 1
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 1,
            StartEnemyCount = 1,
            SpawnWait = 10.0f,
            WaveWait = 10,
            StartWait = 5,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 2
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 2,
            StartEnemyCount = 2,
            SpawnWait = 10.0f,
            WaveWait = 10,
            StartWait = 5,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 3
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 3,
            StartEnemyCount = 3,
            SpawnWait = 9.0f,
            WaveWait = 10,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 4
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 4,
            StartEnemyCount = 3,
            SpawnWait = 9.0f,
            WaveWait = 9,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 5
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 5,
            StartEnemyCount = 5,
            SpawnWait = 8.0f,
            WaveWait = 9,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 6
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 6,
            StartEnemyCount = 6,
            SpawnWait = 8.0f,
            WaveWait = 8,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 7
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 7,
            StartEnemyCount = 7,
            SpawnWait = 7.0f,
            WaveWait = 8,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 8
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 8,
            StartEnemyCount = 8,
            SpawnWait = 7.0f,
            WaveWait = 7,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 9
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 9,
            StartEnemyCount = 9,
            SpawnWait = 6.0f,
            WaveWait = 7,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 10
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 10,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 0,
            RandomSpawnPositions = true
        });

        //Level 11
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 11,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 1,
            RandomSpawnPositions = true
        });

        //Level 12
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 12,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 1,
            RandomSpawnPositions = true
        });

        //Level 13
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 13,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 2,
            RandomSpawnPositions = true
        });

        //Level 14
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 14,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 3,
            RandomSpawnPositions = true
        });

        //Level 15
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 15,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 3,
            RandomSpawnPositions = true
        });

        //Level 16
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 16,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 4,
            RandomSpawnPositions = true
        });

        //Level 17
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 17,
            StartEnemyCount = 10,
            SpawnWait = 6.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 5,
            RandomSpawnPositions = true
        });

        //Level 18
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 18,
            StartEnemyCount = 10,
            SpawnWait = 5.0f,
            WaveWait = 6,
            StartWait = 2,
            ExtraEnemiesPerWave = 5,
            RandomSpawnPositions = true
        });

        //Level 19
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 19,
            StartEnemyCount = 10,
            SpawnWait = 5.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 5,
            RandomSpawnPositions = true
        });

        //Level 20
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 20,
            StartEnemyCount = 10,
            SpawnWait = 5.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 6,
            RandomSpawnPositions = true
        });

        //Level 21
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 21,
            StartEnemyCount = 10,
            SpawnWait = 5.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 6,
            RandomSpawnPositions = true
        });

        //Level 22
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 22,
            StartEnemyCount = 10,
            SpawnWait = 4.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 6,
            RandomSpawnPositions = true
        });

        //Level 23
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 23,
            StartEnemyCount = 10,
            SpawnWait = 4.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 24
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 24,
            StartEnemyCount = 11,
            SpawnWait = 4.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 25
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 25,
            StartEnemyCount = 11,
            SpawnWait = 4.0f,
            WaveWait = 5,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 26
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 26,
            StartEnemyCount = 11,
            SpawnWait = 4.0f,
            WaveWait = 4,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 27
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 27,
            StartEnemyCount = 11,
            SpawnWait = 4.0f,
            WaveWait = 4,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 28
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 28,
            StartEnemyCount = 12,
            SpawnWait = 4.0f,
            WaveWait = 4,
            StartWait = 2,
            ExtraEnemiesPerWave = 7,
            RandomSpawnPositions = true
        });

        //Level 29
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 29,
            StartEnemyCount = 12,
            SpawnWait = 4.0f,
            WaveWait = 4,
            StartWait = 2,
            ExtraEnemiesPerWave = 8,
            RandomSpawnPositions = true
        });

        //Level 30
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 30,
            StartEnemyCount = 13,
            SpawnWait = 3.0f,
            WaveWait = 3,
            StartWait = 2,
            ExtraEnemiesPerWave = 9,
            RandomSpawnPositions = true
        });

        //Level 31
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 31,
            StartEnemyCount = 13,
            SpawnWait = 3.0f,
            WaveWait = 3,
            StartWait = 2,
            ExtraEnemiesPerWave = 10,
            RandomSpawnPositions = true
        });

        //Level 32
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 32,
            StartEnemyCount = 13,
            SpawnWait = 2.0f,
            WaveWait = 3,
            StartWait = 2,
            ExtraEnemiesPerWave = 10,
            RandomSpawnPositions = true
        });

        //Level 33
        enemySpawnList.Add(new EnemySpawnProperties
        {
            LevelNumber = 33,
            StartEnemyCount = 13,
            SpawnWait = 2.0f,
            WaveWait = 2,
            StartWait = 2,
            ExtraEnemiesPerWave = 10,
            RandomSpawnPositions = true
        });
    }

    /// <summary>
    /// Returns the table entry for the saved current level by direct index. Example: a stored value
    /// of "7" gives index 6, whose entry has StartEnemyCount 7, SpawnWait 7.0 and WaveWait 8. The
    /// entry object itself is returned, so a caller that edits its fields changes the table for
    /// later calls on this instance.
    /// </summary>
    public EnemySpawnProperties GetLevelProperties()
    {
        // There is no bounds check here: a saved level of 0, a negative number, or anything above
        // 33 makes the List indexer throw ArgumentOutOfRangeException.
        return enemySpawnList[GetCurrentLevelFromPrefs() - 1];          //this is to find current level properties without for loop,decreasing lookup time
    }

    /// <summary>
    /// Reads the current level from preferences, where it is stored as a string rather than an int,
    /// and converts it. A missing key yields 1.
    /// </summary>
    public int GetCurrentLevelFromPrefs()
    {
        // GetString returns an empty string for an absent key, which the next check turns into
        // level 1.
        string level = PlayerPrefs.GetString("WW3CurrentLevel");
        if (string.IsNullOrEmpty(level))
        {
            // The fallback is not written back to preferences, so the key stays absent and every
            // later call takes this branch again.
            level = "1";
        }
        // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException for
        // numbers outside the int range.
        return System.Convert.ToInt32(level);
    }
}

/// <summary>
/// Plain data holder for one level's spawn settings. Its public fields have no validation, so any
/// value, including zero or a negative number, is accepted.
/// </summary>
public class EnemySpawnProperties
{
    /// <summary>
    /// GetLevelProperties never reads this field; it relies on list position instead.
    /// </summary>
    public int LevelNumber;
    /// <summary>
    /// Ranges from 1 to 13 in the table.
    /// </summary>
    public int StartEnemyCount;
    /// <summary>
    /// The only float timing value; it ranges from 10.0 down to 2.0 in the table.
    /// </summary>
    public float SpawnWait;
    /// <summary>
    /// Integer; ranges from 10 down to 2 in the table.
    /// </summary>
    public int WaveWait;
    /// <summary>
    /// 5 for the first two levels, 2 for all others.
    /// </summary>
    public int StartWait;
    /// <summary>
    /// 0 for levels 1 to 10, then rises to 10 by level 31.
    /// </summary>
    public int ExtraEnemiesPerWave;
    /// <summary>
    /// True in every entry of the table.
    /// </summary>
    public bool RandomSpawnPositions;
}
