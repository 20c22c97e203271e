/*
 * Loads a data table at construction: reads the streaming-assets file named by FileName, asks the
 * subclass's MakeEntity for one entity per parser row, and keeps each entity in a list and an Id
 * map. These overrides run inside the base constructor, before any subclass constructor body.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractModel<T, P> where T : class, new() where P : AbstractEntity
{
    private string m_DataPath = Application.streamingAssetsPath + "/";

    protected List<P> m_List;

    protected Dictionary<int, P> m_Dic;

    protected abstract string FileName { get; }

    protected abstract P MakeEntity(GameDataTableParser parse);

    public AbstractModel()
    {
        m_List = new List<P>();
        m_Dic = new Dictionary<int, P>();

        LoadData();
    }

    private void LoadData()
    {
        using (GameDataTableParser parse = new GameDataTableParser(string.Format(m_DataPath + "{0}", this.FileName)))
        {
            while (!parse.Eof)
            {
                P entity = MakeEntity(parse);
                m_List.Add(entity);
                // A repeated Id overwrites the map entry, so Get returns the last such row while
                // the list keeps both.
                m_Dic[entity.Id] = entity;
                parse.Next();
            }
        }
    }

    public List<P> GetList()
    {
        return m_List;
    }

    public P Get(int id)
    {
        if (m_Dic.ContainsKey(id))
        {
            return m_Dic[id];
        }
        return null;
    }
}
