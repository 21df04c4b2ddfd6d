/*
 * Base of every table model: Instance is the one model of its kind, and GetList reads the table
 * ApplicationData.ExcelPath + FileName once, making one entity per row through MakeEntity. A
 * missing table is logged and gives an empty list.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public abstract class AbstractDBModel<TModel, TEntity> where TModel : class, new() where TEntity : AbstractEntity
{
    private static TModel instance;
    public static TModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TModel();
            }
            return instance;
        }
    }

    private List<TEntity> m_List;

    protected abstract string FileName { get; }

    protected abstract TEntity MakeEntity(GameDataTableParser parse);

    public List<TEntity> GetList()
    {
        if (m_List == null)
        {
            m_List = new List<TEntity>();
            string path = ApplicationData.ExcelPath + FileName;
            if (!File.Exists(path))
            {
                Debug.LogError("Table not found: " + path);
                return m_List;
            }
            GameDataTableParser parse = new GameDataTableParser(path);
            while (!parse.Eof)
            {
                m_List.Add(MakeEntity(parse));
                parse.Next();
            }
        }
        return m_List;
    }
}
