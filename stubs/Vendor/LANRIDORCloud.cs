// Stand-in for the LANRIDOR spreadsheet cloud service. A "book" is a folder of CSV files, one per
// sheet, under GAME_BOOK_PATH (default: Books beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads spreadsheet books from local CSV folders. Fetches answer in a later frame, like a
/// network request.
/// </summary>
public static class LANRIDORCloud
{
    private static List<Action> pending = new List<Action>();
    private static Runner runner;

    public static string BookFolder
    {
        get
        {
            return Environment.GetEnvironmentVariable("GAME_BOOK_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Books");
        }
    }

    /// <summary>
    /// Nothing to connect to: books are read from disk.
    /// </summary>
    public static void Init()
    {
    }

    /// <summary>
    /// Calls back with (bookId, true) in a later frame when the book's folder exists, otherwise
    /// with (bookId, false).
    /// </summary>
    public static void FetchBook(string bookId, Action<string, bool> callback)
    {
        pending.Add(() => callback(bookId, Directory.Exists(Path.Combine(BookFolder, bookId))));
        if (runner == null)
        {
            runner = new GameObject("LANRIDORCloud").AddComponent<Runner>();
        }
    }

    /// <summary>
    /// One T per non-empty line of the sheet's CSV; the header names T's public fields, and a column
    /// that names none is skipped. A missing sheet gives an empty array.
    /// </summary>
    public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
    {
        string file = Path.Combine(BookFolder, bookId, sheet + ".csv");
        if (!File.Exists(file))
        {
            return new T[0];
        }
        string[] lines = File.ReadAllLines(file);
        string[] columns = lines[0].Split(',');
        List<T> rows = new List<T>();
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                continue;
            }
            string[] values = lines[i].Split(',');
            object row = new T();
            for (int c = 0; c < columns.Length; c++)
            {
                FieldInfo field = typeof(T).GetField(columns[c]);
                if (field == null)
                {
                    continue;
                }
                field.SetValue(row, Convert.ChangeType(values[c], field.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add((T)row);
        }
        return rows.ToArray();
    }

    /// <summary>
    /// Answers every queued fetch on its first Update, then removes itself.
    /// </summary>
    private class Runner : MonoBehaviour
    {
        void Update()
        {
            List<Action> answers = pending;
            pending = new List<Action>();
            runner = null;
            Destroy(gameObject);
            foreach (Action answer in answers)
            {
                answer();
            }
        }
    }
}
