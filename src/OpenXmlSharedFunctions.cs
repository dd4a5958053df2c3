using System;
using System.Text.RegularExpressions;

/*
 * Description: Column names and indices for OpenXml cell references. Column numbers handed to
 *              GetExcelColumnName are 1-based (1 = A), the index GetColumnIndexFromName returns is
 *              0-based (A = 0), as a DataTable column index.
 *************************************************************************************************/
internal static class OpenXmlSharedFunctions
{
    /// <summary>
    /// Returns the letters of the 1-based column number: 1 gives "A", 26 "Z", 27 "AA".
    /// </summary>
    public static string GetExcelColumnName(int columnNumber)
    {
        string columnName = "";

        while (columnNumber > 0)
        {
            int modulo = (columnNumber - 1) % 26;
            columnName = Convert.ToChar('A' + modulo) + columnName;
            columnNumber = (columnNumber - modulo) / 26;
        }

        return columnName;
    }

    /// <summary>
    /// Returns the column letters of a cell reference: "B12" gives "B".
    /// </summary>
    public static string GetColumnName(string cellReference)
    {
        return Regex.Match(cellReference, "[A-Za-z]+").Value;
    }

    /// <summary>
    /// Returns the 0-based index of the column letters: "A" gives 0, "AA" 26. Null when there are
    /// no letters.
    /// </summary>
    public static int? GetColumnIndexFromName(string columnName)
    {
        if (string.IsNullOrEmpty(columnName))
        {
            return null;
        }

        int columnNumber = 0;

        foreach (char letter in columnName.ToUpperInvariant())
        {
            columnNumber = columnNumber * 26 + (letter - 'A' + 1);
        }

        return columnNumber - 1;
    }
}
