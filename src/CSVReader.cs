/*
 * Splits text into rows on CRLF, and each row into semicolon-separated cells. Quoted cells may
 * hold semicolons and use doubled quotes for a literal quote. Each ReadRow call consumes one line
 * from the held text and refills a reused CSVRow in place, overwriting, appending or trimming
 * cells. Call it repeatedly until it returns false, which happens at the first empty line or when
 * the text runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVReader
{
    private string _text;

    public CSVReader(string text)
    {
        _text = text;
    }

    public bool ReadRow(CSVRow row)
    {
        int idx = _text.IndexOf("\r\n");
        // A last line without a trailing CRLF runs to the end of the remaining text.
        if (idx < 0) { idx = _text.Length; }

        row.LineText = _text.Substring(0, idx);
        if (string.IsNullOrEmpty(row.LineText)) { return false; }

        // Min keeps the final line, which has no CRLF after it, from removing past the end of the
        // text.
        _text = _text.Remove(0, Mathf.Min(idx + 2, _text.Length));

        int i = 0;
        int colid = 0;
        while (i < row.LineText.Length)
        {
            string celld;
            if (row.LineText[i] == '"') // complex value
            {
                i++;
                int beg = i;
                while (i < row.LineText.Length)
                {
                    if (row.LineText[i] == '"')
                    {
                        i++;
                        // A doubled quote is an escaped quote and scanning goes on. A lone quote
                        // ends the cell, and i steps back onto it so the skip loop below passes
                        // it.
                        if (i >= row.LineText.Length || row.LineText[i] != '"')
                        {
                            i--;
                            break;
                        }
                    }
                    ++i;
                }

                celld = row.LineText.Substring(beg, i - beg);
                celld = celld.Replace("\"\"", "\"");
            }
            else // simple value
            {
                int beg = i;
                while (i < row.LineText.Length && row.LineText[i] != ';') { ++i; }
                celld = row.LineText.Substring(beg, i - beg);
            }


            // Existing cells are overwritten so one row object can be reused across calls.
            if (colid < row.Count) { row[colid] = celld; }
            else { row.Add(celld); }
            colid++;

            // Skip next columns
            while (i < row.LineText.Length && row.LineText[i] != ';') { ++i; }
            if (i < row.LineText.Length) { i++; }
        }

        // Drops cells left over from a longer previous row.
        while (row.Count > colid) { row.RemoveAt(colid); }

        return row.Count > 0;
    }
}

public class CSVRow : List<string>
{
    public string LineText { get; set; }
}
