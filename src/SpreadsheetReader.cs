using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

/* 
 * Description: SpreadsheetReader provides a set of functions for reading an Excel
 *              file.  Functions are provided for getting the worksheet names,
 *              filling data tables and data sets from the file, and so forth.
 *************************************************************************************************/
internal static class SpreadsheetReader
{
      /************************************************************************************
    * Procedure  : ReadSheetNames
    * Arguments  : e_Path: The path and file name of the file in which to get the worksheets
    * Return Val : A list of strings containing the names of the worksheets contained in Path.
    * Description: Returns a list of string containing the names of the worksheets in
    *              the excel file name specified in e_Path.
    ************************************************************************************/
    static public List<String> ReadSheetNames(String e_Path)
    {
        String m_SheetName;
        List<string> m_Worksheets = new List<string>();

        //====================================================================================
        // This function opens the specified excel file and enumerates the worksheets in the 
        // file.  If any errors occur while accessing the file, this function reports them and
        // returns the list string that may contain the worksheets up to the point the error
        // occured, if any at all.
        //----------------------------------------------------------------------------
        try
        {
            using (SpreadsheetDocument m_Document = SpreadsheetDocument.Open(e_Path, false))
            {
                WorkbookPart m_WorkbookPart = m_Document.WorkbookPart;

                //---------------------------------------------------
                // Enumerate the worksheets.
                //-------------------------------
                foreach (WorksheetPart m_WorksheetPart in m_WorkbookPart.WorksheetParts)
                {
                    // The sheet name is that of the Sheet entry whose Id points at this worksheet
                    // part, so chart sheets and other sheet types are passed over.
                    m_SheetName = m_WorkbookPart.Workbook.Descendants<Sheet>().First(s => s.Id.Value == m_WorkbookPart.GetIdOfPart(m_WorksheetPart)).Name;

                    m_Worksheets.Add(m_SheetName);
                }
            }
        }
        catch (Exception e_Exception)
        {
            MessageBoxEx.Show("An error occurs while trying to read the worksheet names. System error: " + e_Exception.Message,
                        "Import Data Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // After an error while opening or reading, the caller gets the names gathered so far,
        // possibly none.
        return (m_Worksheets);
    } // End Function : ReadSheetNames


    /************************************************************************************
    * Procedure  : FillTableFromSheet
    * Arguments  : e_WorkBookPart : The WorkbookPart of the excel file to be accessed.
    *            : e_Sheet        : A reference to the work sheet containing the data.
    *            : e_DataTable    : A table to fill with the contents of the excel file.
    *            : e_UseHeaderRow : True when the first row holds the column names.
    * Return Val : None
    * Description: This function takes the specified worksheet and copies the contents of the
    *              excel file into the e_DataTable specified.  NOTE: Before this function
    *              is called the file must be opened.
    ************************************************************************************/
    static public void FillTableFromSheet(WorkbookPart e_WorkBookPart, Sheet e_Sheet,
                                           DataTable   e_DataTable, Boolean        e_UseHeaderRow = true)
    {
        String         m_CurrentCellValue;
        Boolean        m_FirstRow           = true;
        List<string>   m_HeaderRow;
        Int32          m_RowCount           = 0;
        // The sheet's Id is the relationship id of its worksheet part, so the cast holds only when
        // the sheet points at a worksheet and not at another part type.
        Worksheet m_Worksheet = ((WorksheetPart)e_WorkBookPart.GetPartById(e_Sheet.Id)).Worksheet;

        //=======================================================================
        // Get all the rows.
        //-------------------------------
        try
        {
            //===================================================
            // Enumerate the rows and fill the data dable.
            //-----------------------------------------------
            foreach (SheetData m_SheetRows in m_Worksheet.Elements<SheetData>()) // select the sheet data
            {
                if (m_SheetRows.HasChildren)
                {
                    m_CurrentCellValue = null;

                    foreach (Row m_Row in m_SheetRows.Elements<Row>())
                    {
                        //------------------------------------------------------------
                        // Figure out if we are processing the header row, but only
                        // if we were asked to.
                        //------------------------------------------------
                        if ((e_UseHeaderRow == true) && (m_FirstRow == true)) 
                        {
                            m_HeaderRow = new List<String>();
                            //--------------------------------------------------
                            // Process the header row. Each header goes to the column given by
                            // its reference; a gap, a cell with no value and every column up to
                            // the sheet's last used one get an empty header, which the table
                            // names Column1, Column2 and so on.
                            //------------------------------
                            foreach (Cell m_Cell in m_Row.Elements<Cell>()) // select cell
                            {
                                m_CurrentCellValue = GetCellText(e_WorkBookPart, m_Cell);
                                Int32 m_HeaderIndex = OpenXmlSharedFunctions.GetColumnIndexFromName(OpenXmlSharedFunctions.GetColumnName(m_Cell.CellReference)).Value;
                                while (m_HeaderRow.Count < m_HeaderIndex) { m_HeaderRow.Add(""); }
                                m_HeaderRow.Add((m_CurrentCellValue ?? "").Trim());
                            }
                            Int32 m_LastColumn = GetMaxColumnIndex(m_Worksheet);
                            while (m_HeaderRow.Count <= m_LastColumn) { m_HeaderRow.Add(""); }
                            //-------------------------------
                            // Add the headers to the table.
                            //---------------------------------------
                            foreach (String m_HeaderColumn in m_HeaderRow)
                            {
                                // Columns.Add throws on a duplicate header name; the catch below
                                // then reports it and the table keeps only the rows added before
                                // that point.
                                e_DataTable.Columns.Add(m_HeaderColumn, typeof(System.String));
                            }
                            m_FirstRow = false;
                            //-------------------
                            // Process next row.
                            //---------------------------------------
                            if (m_FirstRow == false) { continue; }
                        }
                        //---------------------------------------------------------------
                        // Create a row.  If there is no header row, then add column
                        // headers.
                        //-------------------------------------------------------
                        Int32 m_RowDataIndex = 0;
                        // Either branch clears m_FirstRow, so column creation happens once per
                        // call, from the first row only.
                        if (m_FirstRow == true) // then create column for data table
                        {
                            Int32 m_ColumnCount = GetMaxColumnIndex(m_Worksheet);

                            for (int m_ColHeaderCount = 0; m_ColHeaderCount <= m_ColumnCount; m_ColHeaderCount++)
                            {
                                // Columns run from ExtraCol0 up to and including the largest
                                // column index in the sheet, so every cell reference has a column
                                // to land in. For example, a largest index of 3 gives ExtraCol0 to
                                // ExtraCol3, four columns.
                                e_DataTable.Columns.Add("ExtraCol" + m_ColHeaderCount.ToString(), typeof(System.String));
                            }
                            m_FirstRow = false;
                        }
                        //-----------------
                        // Create a new data row.
                        //---------------------------------------------
                        DataRow m_DataRow = e_DataTable.NewRow(); // new row

                        //-----------------------------
                        // Copy the cell data to row.
                        //-----------------------------------------------------
                        // Each cell goes to the column given by its reference.
                        //----------------------------------------------
                        foreach (Cell m_Cell in m_Row.Elements<Cell>())
                        {
                            m_CurrentCellValue = GetCellText(e_WorkBookPart, m_Cell);
                            Int32? m_CurrentIndex = OpenXmlSharedFunctions.GetColumnIndexFromName(OpenXmlSharedFunctions.GetColumnName(m_Cell.CellReference));
                            m_RowDataIndex = m_CurrentIndex.Value;
                            if (m_CurrentCellValue == null)
                            {
                                // Cells with no value are stored as empty text rather than null.
                                m_CurrentCellValue = "";
                            }
                            // A cell is placed by the column index taken from its own reference,
                            // not by its position in the row, so skipped empty cells leave their
                            // columns unset in the row.
                            m_DataRow[m_RowDataIndex] = m_CurrentCellValue;
                        }
                        e_DataTable.Rows.Add(m_DataRow);
                        m_RowCount++;
                        if ((m_RowCount % 10) == 0)
                        {
                            // Rows are added on the UI thread, so every tenth row the message
                            // queue is pumped to keep the form responsive during long imports.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                }
            }
        }
        catch (Exception e_Exception)
        {
            // Any failure stops the import of this sheet, and rows already added stay in the
            // table.
            MessageBoxEx.Show("An error occurs while trying to import worksheet data. System error: " + e_Exception.Message,
                        "Import Data Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    } // End Function : FillTableFromSheet


    /************************************************************************************
    * Procedure  : LoadSheetFromFile
    * Arguments  : e_Path          : The location of the excel file.
    *            : e_SheetName     : The name of the sheet to process.
    *            : e_Table         : A reference to the table in which to put the data.
    * Return Val : None
    * Description: This version of the function allows the specification of an excel file
    *              by way of a path as well as the name of the worksheet to retrieve data from.
    *              When this funciton exits the DataTable, e_Table, will contain the data
    *              from the worksheet, if any.
    ************************************************************************************/
    static public void LoadSheetFromFile(String e_Path, String e_SheetName, DataTable e_Table, Boolean e_UseHeaderRow = true)
    {
        //---------------------------------------------------------------------
        // This function opens the excel file and copies the contents of the
        // named worksheet into the table specified.
        //----------------------------------------------------------
        using (SpreadsheetDocument m_SpreadsheetDoc = SpreadsheetDocument.Open(e_Path, false))
        {
            try
            {
                WorkbookPart m_WorkbookPart = m_SpreadsheetDoc.WorkbookPart;

                // First throws when no sheet has this name; the catch below swallows that and
                // leaves e_Table unchanged.
                Sheet m_Sheet = m_WorkbookPart.Workbook.Descendants<Sheet>().First(s => (String)s.Name == e_SheetName);

                // The document stays open only for this call, so the fill must finish before the
                // using block disposes it.
                FillTableFromSheet(m_WorkbookPart, m_Sheet, e_Table, e_UseHeaderRow);
            }
            catch { }
        }
    }

    static public void LoadWorkbookIntoDataSet(String e_Worksheet_Path, System.Data.DataSet e_DataSet, Boolean e_UseHeaderRow = true)
    {
        DataTable m_Table;

        using (SpreadsheetDocument m_SpreadsheetDoc = SpreadsheetDocument.Open(e_Worksheet_Path, false))
        {
            try
            {
                WorkbookPart m_WorkbookPart = m_SpreadsheetDoc.WorkbookPart;

                // The sheet names come from a second, separate open of the same file, and each
                // sheet is loaded by reopening it again through LoadSheetFromFile.
                foreach(String m_Value in SpreadsheetReader.ReadSheetNames(e_Worksheet_Path))
                {
                    // Each table is named after its sheet, so the data set holds one table per
                    // sheet under that name.
                    m_Table = new DataTable(m_Value);
                    LoadSheetFromFile(e_Worksheet_Path, m_Value, m_Table, e_UseHeaderRow);
                    // The table is added even when loading failed, so a sheet that could not be
                    // read shows up as an empty table.
                    e_DataSet.Tables.Add(m_Table);
                }
            }
            catch { }
        }
    }

    /************************************************************************************
    * Procedure : FillTableFromNamedSheet
    * Arguments : e_WorkBookPart : The Excel WorkbookPart to access.
    *           : e_TableName    : The name of the Excel Sheet to access.
    *           : e_Table        : The DataTable to copy the excel data to.
    * Return Val: None.
    * Description: This function takes the specified worksheet and copies the 
    *              contents of the excel file into the e_Table. In this case 
    *              e_Table is expected to be a table within a data set.
    ************************************************************************************/
    static public void FillTableFromNamedSheet(WorkbookPart e_WorkBookPart, String e_TableName,
                                           DataTable    e_Table,        Boolean e_UseHeaderRow = true)
    {
        // First throws when no sheet has this name; nothing here catches it, so the caller
        // receives the exception.
        Sheet m_Sheet = e_WorkBookPart.Workbook.Descendants<Sheet>().First(s => (String)s.Name == e_TableName);

        FillTableFromSheet(e_WorkBookPart, m_Sheet, e_Table, e_UseHeaderRow);

    } // End Function : FillTableFromNamedSheet


    /************************************************************************************
    * Function   : GetCellText
    * Args       : e_WorkBookPart, element
    * Return Val : string
    * Descript   : This function extracts the value that resides in
    *              the element cell.  Shared strings are looked up in the
    *              shared string table; other cells return their cell value.
    *              Returns null when there is no value.
    ************************************************************************************/
    static public String GetCellText(WorkbookPart e_WorkBookPart, Cell element)
    {
        String m_CellValue = null;

        if (element != null)
        {
            if ((element.DataType != null) && (element.DataType.Value == CellValues.SharedString))
            {
                // The actual value of this cell is stored in the shared string table,
                // so look it up there.
                Int32 m_LookUpIndex = -1;
                // A shared string cell holds the index into the shared string table as its text.
                // When that text is not a whole number, the result stays null.
                if (Int32.TryParse(element.InnerText, out m_LookUpIndex) == true)
                {
                    SharedStringItem m_StringItem = SpreadsheetReader.GetSharedStringItem(e_WorkBookPart, m_LookUpIndex);
                    // Plain text in Text is preferred. InnerText is the next choice and covers
                    // rich text, which keeps its runs in child elements. InnerXml comes last.
                    if (m_StringItem.Text != null)
                    {
                        m_CellValue = m_StringItem.Text.Text;
                    }
                    else if (m_StringItem.InnerText != null)
                    {
                        m_CellValue = m_StringItem.InnerText;
                    }
                    else if (m_StringItem.InnerXml != null)
                    {
                        m_CellValue = m_StringItem.InnerXml;
                    }
                }
            }
            else if (element.CellValue != null)
            {
                // Numbers, booleans, dates and inline values are returned as the raw stored text,
                // with no formatting applied.
                m_CellValue = element.CellValue.Text;
            }
        } // End If
        // The result is null when the cell is null, has no value, or has a shared string index
        // that cannot be parsed.
        return (m_CellValue);
    } // End Function GetCellText

    /************************************************************************************
    * Procedure  : FindCell
    * Arguments  : m_Worksheet        - worksheet location,
    *              m_ColumnLetterName - cell column,
    *              m_Rowindex         - cell row
    * Return Val : Cell at specific location, or null.
    * Descript   : Returns the cell at a specific row and column.
    ************************************************************************************/
    static public Cell FindCell(Worksheet m_Worksheet, String m_ColumnLetterName, UInt32 m_Rowindex)
    {
        try
        {
            // GetRowObject throws when the row is absent rather than returning null; the
            // surrounding catch turns that into a null result.
            Row m_Row = GetRowObject(m_Worksheet, m_Rowindex);
            if (m_Row == null) { return null; }
            // Matching compares the full reference, column letters plus row number, ignoring case,
            // so "a5" finds A5. First throws when nothing matches, and that becomes null below.
            return (m_Row.Elements<Cell>().Where(c => string.Compare(c.CellReference.Value, m_ColumnLetterName + m_Rowindex.ToString(), true) == 0).First());
        }
        catch { }
        return null;
    }

    /************************************************************************************
    * Procedure  : GetCellTextAt
    * Arguments  : e_WorkBookPart - the workbook holding the shared strings,
    *              e_Worksheet    - the worksheet,
    *              e_ColumnNumber - the column number (1 = A),
    *              e_Rowindex     - the row index.
    * Return Val : The string value at specific cell.
    * Descript   : Gets the value at a specific row and column.
    ************************************************************************************/
    static public String GetCellTextAt(WorkbookPart e_WorkBookPart, Worksheet e_Worksheet, UInt32 e_ColumnNumber, UInt32 e_Rowindex)
    {
        String m_CellValue = null;
        // The column number is turned into a letter by adding 64, so 1 gives "A" and 26 gives "Z".
        // Only single-letter columns are formed this way.
        Cell m_Cell = SpreadsheetReader.FindCell(e_Worksheet, System.Convert.ToChar(e_ColumnNumber + 64).ToString(), e_Rowindex);
        if (m_Cell != null)
        {
            // The cell text is resolved through the shared string table when needed, so
            // e_WorkBookPart must be the part that owns e_Worksheet.
            m_CellValue = GetCellText(e_WorkBookPart, m_Cell);
        }
        return m_CellValue;
    }

    /************************************************************************************
    * Procedure  : GetMaxColumnIndex
    * Arguments  : e_Sheet
    * Return Val : Int32
    * Descript   : Gets the largest column index used by any cell in the worksheet.
    ************************************************************************************/
    static public Int32 GetMaxColumnIndex(Worksheet e_Sheet)
    {
        // m_MaxIndex starts at zero, so a sheet with no cells reports 0.
        Int32 m_ColumnIndex = default(Int32), m_MaxIndex = 0;

        //-----------------------------------------------------
        // Go through all the rows.
        //-----------------------------------------------------
        foreach (SheetData m_SheetRows in e_Sheet.Elements<SheetData>())
        {
            if (m_SheetRows.HasChildren)
            {
                foreach (Row m_Row in m_SheetRows.Elements<Row>())
                {
                    //---------------------
                    // Check every cell.
                    //------------------------------------
                    foreach (Cell m_Cell in m_Row.Elements<Cell>())
                    {
                        Int32? m_Index = OpenXmlSharedFunctions.GetColumnIndexFromName(OpenXmlSharedFunctions.GetColumnName(m_Cell.CellReference));

                        m_ColumnIndex = m_Index.Value;

                        if (m_ColumnIndex > m_MaxIndex)
                        {
                            m_MaxIndex = m_ColumnIndex;
                        }
                    } // End For Each : Cell
                } // End Foreach : Row
            } // End If
        } // End ForEach : SheetData
        // The highest index seen across all rows is returned, not the number of cells in any
        // single row.
        return (m_MaxIndex);

    } // End Function : GetMaxColumnIndex

    /************************************************************************************
    * Procedure : GetRowObject
    * Arguments : m_RowIndex - the row index
    * Return Val: Row
    * Descript  : Gets a row object at specific index
    ************************************************************************************/
    static private Row GetRowObject(Worksheet e_Worksheet, UInt32 m_Rowindex)
    {
        // Only the first SheetData is searched, and the match is on the stored RowIndex, not on
        // position, so rows missing from the file are not counted.
        return (e_Worksheet.GetFirstChild<SheetData>().Elements<Row>().Where(r => r.RowIndex == m_Rowindex).First());

    } // End Function : GetRowObject

    /************************************************************************************
    * Procedure  : GetSharedStringItem
    * Arguments  : workbookPart, id - Text located at this id is extracted.
    * Return Val : SharedStringItem 
    * Description: Gets the actual string value from the shared string table.
    ************************************************************************************/
    static public SharedStringItem GetSharedStringItem(WorkbookPart e_WorkBookPart, Int32 id)
    {
        // ElementAt counts items in document order and throws when id is past the end of the
        // table, or when the workbook has no shared string part.
        return e_WorkBookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(id);
    }

} // End Class : SpreadsheetReader
