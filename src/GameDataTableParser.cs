using System;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Reads a data table: tab-separated text, a header row of field names, then one row a record.
/// </summary>
public class GameDataTableParser : IDisposable
{
    private string[] m_FieldNames;

    private string[][] m_Rows;

    private int m_RowIndex;

    public GameDataTableParser(string path)
    {
        string[] lines = File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Trim().Length > 0).ToArray();
        m_FieldNames = lines[0].Split('\t');
        m_Rows = lines.Skip(1).Select(l => l.Split('\t')).ToArray();
    }

    public bool Eof
    {
        get { return m_RowIndex >= m_Rows.Length; }
    }

    public void Next()
    {
        m_RowIndex++;
    }

    /// <summary>
    /// The current row's cell under that field, or null when there is none.
    /// </summary>
    public string GetFieldValue(string fieldName)
    {
        int index = Array.IndexOf(m_FieldNames, fieldName);
        string[] row = m_Rows[m_RowIndex];
        return index < 0 || index >= row.Length ? null : row[index];
    }

    public void Dispose()
    {
        m_Rows = new string[0][];
    }
}
