/*
 * Reads one data table: UTF-8 text, tab-separated, the first line the field names and each later
 * non-empty line one row. The parser stands on the first row; Next moves to the following one, and
 * GetFieldValue reads a field of the current row by name (an unknown field gives null).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public class GameDataTableParser
{
    private readonly Dictionary<string, int> fieldIndex = new Dictionary<string, int>();
    private readonly List<string[]> rows;
    private int current;

    public GameDataTableParser(string path)
    {
        List<string[]> lines = File.ReadAllLines(path, Encoding.UTF8)
            .Where(line => line.Trim().Length > 0)
            .Select(line => line.TrimEnd('\r').Split('\t'))
            .ToList();
        for (int i = 0; lines.Count > 0 && i < lines[0].Length; i++)
        {
            fieldIndex[lines[0][i].Trim()] = i;
        }
        rows = lines.Skip(1).ToList();
    }

    public bool Eof => current >= rows.Count;

    public void Next()
    {
        current++;
    }

    public string GetFieldValue(string fieldName)
    {
        int index;
        if (!fieldIndex.TryGetValue(fieldName, out index) || index >= rows[current].Length)
        {
            return null;
        }
        return rows[current][index];
    }
}
