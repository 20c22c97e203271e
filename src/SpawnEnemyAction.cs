/*
 * Places enemies with GameObjPool. SpawnEnemy takes an instance from the Enemy pool and moves it
 * to the given point, and ClearEnemy empties the named pool.
 */
using UnityEngine;

public class SpawnEnemyAction : AbstractEnvAction
{
    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    public void ClearEnemy(PoolName pool)
    {
        Singleton<GameObjPool>.Instance.ClearEnemy(pool);
    }

    public GameObject SpawnEnemy(GameObject obj, Vector3 spawnPos)
    {
        //自定义位置
        GameObject curObj = Singleton<GameObjPool>.Instance.CreateObj(obj, PoolName.Enemy, null);
        // The position is set after the instance is taken from the pool, so the caller receives it
        // already placed.
        curObj.transform.position = spawnPos;
        return curObj;
    }
}
