/*
 * Spawns planets, meteorites and space debris at four anchor points placed as children of this
 * object, under a difficulty curve that slowly shortens spawn intervals. The caller passes its
 * enemy list to SpawnEnemy every frame. Once a fixed interval has built up, CheckSpawnEnemy picks
 * one entry at random and spawns it only if it is due. A due spawn picks a side in SetSpawnPos and
 * RangeValueCheck, which store the chosen anchor in m_SpawnEnemyPos. GetEnemySpawnPos then reads
 * and jitters that anchor, so the side must be chosen before the position is asked for.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 星球、陨石生成管理器
/// </summary>
public class EnvSpawnBehaviour : AbstractBehaviour
{
    #region MemberField

    /// <summary>
    /// Pool-side spawner that creates and clears the enemy objects; it is read from this same
    /// GameObject.
    /// </summary>
    private SpawnEnemyAction m_EnemySpawnAction;

    //敌人生成的偏移范围
    [SerializeField]
    private float m_MaxOffsetPos = 1.5f;

    //上方的生成位置
    private Vector3 m_UpSpawnPos;
    //下方的生成位置
    private Vector3 m_DownSpawnPos;

    private Vector3 m_LeftSpawnPos;

    private Vector3 m_RightSpawnPos;
    //敌人生成的最终位置
    private Vector3 m_SpawnEnemyPos;

    /// <summary>
    /// Seconds between spawn checks; one entry of the list is considered per check, not per frame.
    /// </summary>
    [SerializeField]
    private float m_SpawnInterval = 0.5f;
    //是否到达敌人生成的时间点
    
    private float m_CheckSpawnTimer;

    //生成检测的总计时器
    private float m_SpawnTimer;

    //上次生成的计时器
    private float m_LastSpawnTImer;

    //记录上次生成星球的时间
    private float m_LastSpawnStar;

    //星球生成的频率
    private float m_SpawnStarInterval = 6;

    //是否可以检测并生成敌人
    private bool m_EnableSpawn;

    private float m_SpawnThreshold = 0.5f;

    /// <summary>
    /// Once set by HideEnemyGravityWarning, every later spawn hides its warning; no code in this
    /// class clears it.
    /// </summary>
    private bool m_HideGravityWarning;

    /// <summary>
    /// Starts at 0 and moves toward 0.5; it is subtracted inside the interval multiplier in
    /// CheckSpawnEnemy.
    /// </summary>
    private float m_AdjustVal;
    #endregion

    #region Logic


    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        this.m_EnemySpawnAction = GetComponent<SpawnEnemyAction>();

        // Anchors are read once as world positions, so moving a child anchor later has no effect
        // on spawning.
        this.m_UpSpawnPos = BaseOption.FindChild(this.gameObject, "SpawnUpPos").transform.position;
        this.m_DownSpawnPos = BaseOption.FindChild(this.gameObject, "SpawnDownPos").transform.position;
        this.m_LeftSpawnPos = BaseOption.FindChild(this.gameObject, "SpawnLeftPos").transform.position;
        this.m_RightSpawnPos = BaseOption.FindChild(this.gameObject, "SpawnRightPos").transform.position;
    }

    protected override void OnInit()
    {
    }

    /// <summary>
    /// The lerp closes 0.1% of the gap to 0.5 each frame, so its speed follows the frame count, not
    /// time: from 0 the first frame gives 0.0005.
    /// </summary>
    protected override void OnUpdate()
    {
        //不断减少难度系数， 实现由易到难
        this.m_AdjustVal = Mathf.Lerp(m_AdjustVal, 0.5f, 0.001f);
    }

    //n秒隐藏还在视野中的陨石的黄色报警
    public void HideEnemyGravityWarning()
    {
        this.m_HideGravityWarning = true;
    }

    public void ClearEnemy(PoolName pool)
    {
        this.m_EnemySpawnAction.ClearEnemy(pool);
    }

    /// <summary>
    /// The total timer and the star clock on it are reset. Each enemy's LastSpawnTime keeps its
    /// value.
    /// </summary>
    public void ResetSpawn()
    {
        // Both the total timer and the planet clock go back to 0, so the next planet must again
        // wait more than m_SpawnStarInterval. For example, an entity whose LastSpawnTime is 40 is
        // not due again until the new timer passes 40 plus its scaled interval.
        this.m_SpawnTimer = 0;
        this.m_LastSpawnStar = 0;
    }

    public void SpawnEnemy(List<EnemyEntity> enemies)
    {
        // Time builds up in m_CheckSpawnTimer until it reaches m_SpawnInterval. The value passed
        // on includes any overshoot: 0.483 plus a 0.033 frame gives 0.516.
        if (this.m_CheckSpawnTimer < this.m_SpawnInterval)
        {
            this.m_CheckSpawnTimer += Time.deltaTime;
            this.m_EnableSpawn = false;
        }
        else
        {
            this.m_EnableSpawn = true;
            // The frame that runs the check does not add its own deltaTime, and the timer restarts
            // from 0 after it.
            CheckSpawnEnemy(enemies, this.m_CheckSpawnTimer);
            this.m_CheckSpawnTimer = 0;
        }
    }

    private void SetSpawnEnemyProperty(EnemyEntity enemy)
    {
        if (enemy != null)
        {
            //位置
            StarSpawnDir dir = SetSpawnPos(enemy);

            GameObject starObj = null;
            Vector3 initPos = this.GetEnemySpawnPos(dir);

            // The prefab name is the enum name for the entity's Id, so Id must match an
            // EnemyNanmeType value.
            EnemyNanmeType tSpawnStarName = (EnemyNanmeType)enemy.Id;

            switch (enemy.EnemyType)
            {
                case EnemyTypeEnum.SpaceTrash:
                    starObj = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.Role_SpaceTrash, tSpawnStarName.ToString(), true, false);
                    break;
                case EnemyTypeEnum.Meteorolite:
                    starObj = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.Role_Meteorelite, tSpawnStarName.ToString(), true, false);
                    break;
                case EnemyTypeEnum.Star:
                    starObj = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.Role_Star, tSpawnStarName.ToString(), true, false);
                    break;
                case EnemyTypeEnum.StaticMeteorolite:
                    starObj = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.Role_StaticMeteorolite, tSpawnStarName.ToString(), true, false);
                    break;
                default:
                    break;
            }

            // The resource folder follows EnemyType; the object spawns at the jittered anchor.
            GameObject spawnStarObj = this.m_EnemySpawnAction.SpawnEnemy(starObj, initPos);

            // Up spawns turn to 180 degrees on z and Down spawns to 0; Left and Right keep the
            // prefab's rotation.
            if (dir == StarSpawnDir.Up)
            {
                spawnStarObj.transform.eulerAngles = new Vector3(spawnStarObj.transform.eulerAngles.x, spawnStarObj.transform.eulerAngles.y, 180);
            }
            else if (dir == StarSpawnDir.Down)
            {
                spawnStarObj.transform.eulerAngles = new Vector3(spawnStarObj.transform.eulerAngles.x, spawnStarObj.transform.eulerAngles.y, 0);
            }

            AbstractStarActBehaviour abstractStar = spawnStarObj.GetComponent<AbstractStarActBehaviour>();
            abstractStar.SetEntityData(enemy, dir);

            if (this.m_HideGravityWarning)
            {
                abstractStar.HideGravityWarning();
            }
        }
    }


    private void CheckSpawnEnemy(List<EnemyEntity> tempList, float timer)
    {
        this.m_SpawnTimer += timer;
        // Random.Range with int arguments excludes the maximum, so every index is reachable. The
        // list must not be empty, or index 0 is out of range.
        int rangeValue = UnityEngine.Random.Range(0, tempList.Count);
        EnemyEntity enemy = tempList[rangeValue];
        float intervalVal = this.m_SpawnTimer - enemy.LastSpawnTime;
        // The required gap is the entity's interval times (1 - m_AdjustVal - SpawnAdjustVal). For
        // example, an interval of 10 with adjustments 0.2 and 0.1 needs 7 seconds. LastSpawnTime
        // is set only when a spawn happens.
        if (intervalVal >= enemy.SpawnInterval * (1f - m_AdjustVal - enemy.SpawnAdjustVal))
        {
            if (enemy.EnemyType == EnemyTypeEnum.Star)
            {
                // Planets also need more than m_SpawnStarInterval seconds since the last planet. A
                // blocked planet keeps its old LastSpawnTime and stays due for later checks.
                float tCheckVal = this.m_SpawnTimer - m_LastSpawnStar;
                if (tCheckVal > this.m_SpawnStarInterval)
                {
                    this.m_LastSpawnStar = this.m_SpawnTimer;
                    enemy.LastSpawnTime = this.m_SpawnTimer;
                    this.SetSpawnEnemyProperty(enemy);
                }
            }
            else
            {
                enemy.LastSpawnTime = this.m_SpawnTimer;
                this.SetSpawnEnemyProperty(enemy);
            }
        }
    }

    private StarSpawnDir SetSpawnPos(EnemyEntity enemy)
    {
        // SpawnPos is a comma-separated list of integer direction codes, one chosen uniformly; a
        // non-numeric entry makes int.Parse throw.
        string[] spawnPos = BaseOption.SpliteStr(',', enemy.SpawnPos);
        //生成方位范围随机
        int rangeVal = UnityEngine.Random.Range(0, spawnPos.Length);
        StarSpawnDir dir = (StarSpawnDir)int.Parse(spawnPos[rangeVal]);
        switch (dir)
        {
            // None leaves m_SpawnEnemyPos at whatever the previous spawn stored.
            case StarSpawnDir.None:
                break;
            case StarSpawnDir.Up:
                this.m_SpawnEnemyPos = this.m_UpSpawnPos;
                break;
            case StarSpawnDir.Down:
                // Down is kept 3 times in 10 and Left or Right 6 times in 10; every other roll
                // becomes Up. So a list with only Down gives Down 30% and Up 70% of the time.
                dir = this.RangeValueCheck(3, dir);
                break;
            case StarSpawnDir.Left:
                dir = this.RangeValueCheck(6, dir);
                break;
            case StarSpawnDir.Right:
                dir = this.RangeValueCheck(6, dir);
                break;
            default:
                break;
        }

        return dir;
    }

    /// <summary>
    /// 下，左，右，随机方位百分比检测
    /// </summary>
    /// <param name="percent"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    private StarSpawnDir RangeValueCheck(int percent, StarSpawnDir dir)
    {
        // The roll is 0 to 9, and the side is kept only for rolls below percent. So percent 3
        // keeps Down 3 times in 10 and percent 6 keeps Left or Right 6 times in 10. Any other roll
        // falls back to Up.
        int rangeVal = UnityEngine.Random.Range(0, 10);
        if (rangeVal < percent)
        {
            switch (dir)
            {
                case StarSpawnDir.Down:
                    this.m_SpawnEnemyPos = this.m_DownSpawnPos;
                    return StarSpawnDir.Down;
                case StarSpawnDir.Left:
                    this.m_SpawnEnemyPos = this.m_LeftSpawnPos;
                    return StarSpawnDir.Left;
                case StarSpawnDir.Right:
                    this.m_SpawnEnemyPos = this.m_RightSpawnPos;
                    return StarSpawnDir.Right;
                default:
                    break;
            }
        }
        this.m_SpawnEnemyPos = this.m_UpSpawnPos;
        return StarSpawnDir.Up;
    }

    /// <summary>
    /// 非最终摆放位置，由朝向控制最终的摆放位置
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    private Vector3 GetEnemySpawnPos(StarSpawnDir dir)
    {
        float axisValue;
        // Up and Down spawns slide along x, and all other directions along y.
        if (dir == StarSpawnDir.Up || dir == StarSpawnDir.Down)
        {
            axisValue = this.m_SpawnEnemyPos.x;
        }
        else
        {
            axisValue = this.m_SpawnEnemyPos.y;
        }

        //一定范围的缓冲随机
        float offsetVal = UnityEngine.Random.Range(0f, this.m_MaxOffsetPos);
        // The offset is drawn from 0 to m_MaxOffsetPos and made negative on rolls 0 to 4, half the
        // time. With an Up anchor at x = 2 and offset 0.8 made negative, the spawn x is 1.2.
        int posSign = UnityEngine.Random.Range(0, 10);
        if (posSign < 5)
        {
            offsetVal *= -1;
        }
        if (dir == StarSpawnDir.Up || dir == StarSpawnDir.Down)
        {
            return new Vector3(axisValue + offsetVal, this.m_SpawnEnemyPos.y, this.m_SpawnEnemyPos.z);
        }
        return new Vector3(this.m_SpawnEnemyPos.x, axisValue + offsetVal, this.m_SpawnEnemyPos.z);
    }

    #endregion
}
