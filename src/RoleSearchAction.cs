/*
 * Watches how far one target is from this object. While searching and not yet found, each Update
 * compares that distance with m_SearchDistance and calls GetTargetDelegate when within it or
 * LostTargetDelegate when beyond it. A find stops the checks until CancelSearch. While the target
 * stays out of range, LostTargetDelegate is called again on every frame. SetMemberSearchInfo must
 * come before StartSearch, because the target is dereferenced.
 */
using System;
using UnityEngine;

public class RoleSearchAction : AbstractRoleAction
{
    // 是否开始搜索
    private bool m_IfSearchEnemy;
    // 搜索到
    private bool m_HaveSuccessSearchEnemy;
    // 被搜索的敌人
    private Transform m_SearchedEnemy;
    // 搜索范围
    private float m_SearchDistance;
    // 挡住攻击范围
    private float m_AttackDistance;

    public Action GetTargetDelegate;
    public Action LostTargetDelegate;

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (m_IfSearchEnemy && m_HaveSuccessSearchEnemy == false)
        {
            SearchEnemy();
        }
    }

    protected override void OnInit()
    {
    }
    protected override void DestroySelf()
    {
        m_SearchedEnemy = null;
    }

    protected override void GetMemberReference()
    {
    }

    /// <summary>
    /// 获取移动的的地点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetToEnemyPoint()
    {
        // The point comes from BaseOption.CircleRandomPos around the target, using
        // m_AttackDistance.
        Vector3 testPos = BaseOption.CircleRandomPos(m_SearchedEnemy.gameObject.transform.position, m_AttackDistance);

        // The TestPos marker, where a scene has one, is moved over the point.
        GameObject test = GameObject.Find("TestPos");
        if (test != null)
        {
            // The marker keeps its own height and takes only x and z from the point.
            Vector3 pos = new Vector3(testPos.x, test.transform.position.y, testPos.z);
            test.transform.position = pos;
        }
        return testPos;
    }

    /// <summary>
    /// 设置搜索的数据
    /// </summary>
    /// <param name="searchedEnemy">搜索的对象</param>
    /// <param name="searchDistance">搜索的距离</param>
    /// <param name="attackDistance">阻挡攻击的距离</param>
    public void SetMemberSearchInfo(Transform searchedEnemy, float searchDistance, float attackDistance)
    {
        m_SearchedEnemy = searchedEnemy;
        m_SearchDistance = searchDistance;
        m_AttackDistance = attackDistance;
    }

    public void StartSearch()
    {
        m_IfSearchEnemy = true;
    }
    public bool EnableSearch()
    {
        return m_IfSearchEnemy;
    }
    /// <summary>
    /// Clearing the found flag lets a later StartSearch check again.
    /// </summary>
    public void CancelSearch()
    {
        m_IfSearchEnemy = false;
        m_HaveSuccessSearchEnemy = false;
    }

    void SearchEnemy()
    {
        float distance = Vector3.Distance(m_SearchedEnemy.transform.position, transform.position);
        if (distance > m_SearchDistance)
        {
            // The flags change only when the matching delegate is set. With no GetTargetDelegate,
            // an in-range target never counts as found, so the checks go on every frame.
            if (LostTargetDelegate != null)
            {
                m_HaveSuccessSearchEnemy = false;
                LostTargetDelegate();
            }
        }
        else
        {
            if (GetTargetDelegate != null)
            {
                m_HaveSuccessSearchEnemy = true;
                GetTargetDelegate();
            }
        }
    }
}
