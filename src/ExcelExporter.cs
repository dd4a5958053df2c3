/*
 * Writes System.Data tables into new spreadsheet workbooks with the Open XML SDK, one worksheet
 * per table, storing every value as a string cell with the column names in row 1. ExportDataSet
 * loops over every table of a DataSet and adds a sheet for each, letting exceptions reach the
 * caller. ExportDataTable writes a single table, can attach a styles part, and reports success or
 * failure in a message box. Both build the package in the same order: workbook part, workbook with
 * empty Sheets, worksheet part holding SheetData, a Sheet entry linked to that part by
 * relationship id, then the rows. CreateStylesheet builds a stylesheet whose cell formats 1 to 3
 * select its three solid fills.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Color = DocumentFormat.OpenXml.Spreadsheet.Color;
using Font = DocumentFormat.OpenXml.Spreadsheet.Font;

/// <summary>
/// Holds no state; each call opens its own document, so separate calls share nothing.
/// </summary>
internal static class ExcelExporter
{
    /// <summary>
    /// Exceptions from Create or any later step propagate to the caller, with no message box. A
    /// DataSet with no tables still produces a workbook, with an empty Sheets element.
    /// </summary>
    public static void ExportDataSet(System.Data.DataSet dataSet, string path)
    {
        using SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook);
        document.AddWorkbookPart();
        document.WorkbookPart.Workbook = new Workbook();
        // Sheets must exist before the loop, because each iteration looks it up with GetFirstChild
        // and appends to it.
        document.WorkbookPart.Workbook.Sheets = new Sheets();
        foreach (DataTable table in dataSet.Tables)
        {
            WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
            SheetData sheetData = new SheetData();
            // The worksheet holds only SheetData. Every cell carries its A1-style reference, as in
            // ExportDataTable, because SpreadsheetReader places each cell by its reference.
            worksheetPart.Worksheet = new Worksheet(new OpenXmlElement[1] { sheetData });
            Sheets sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();
            // The Sheet entry stores this relationship id, which ties the visible sheet to its
            // worksheet XML part.
            string id = document.WorkbookPart.GetIdOfPart(worksheetPart);
            // Each new sheet id is one more than the largest already present: the first table gets
            // 1, and with ids 1 and 2 present the third table gets 3.
            uint sheetId = 1u;
            if (sheets.Elements<Sheet>().Count() > 0)
            {
                sheetId = sheets.Elements<Sheet>().Select((Sheet sheet) => sheet.SheetId.Value).Max() + 1;
            }
            // The sheet name is the table's TableName exactly as given; no length or character
            // check happens here.
            Sheet newSheet = new Sheet
            {
                Id = id,
                SheetId = sheetId,
                Name = table.TableName
            };
            sheets.Append(new OpenXmlElement[1] { newSheet });
            Row headerRow = new Row();
            // columnNames fixes the column order once, so every data row writes its cells in
            // header order.
            List<string> columnNames = new List<string>();
            foreach (DataColumn column in table.Columns)
            {
                columnNames.Add(column.ColumnName);
                Cell cell = new Cell();
                cell.DataType = CellValues.String;
                // columnNames.Count is the 1-based position of the column just added, so the first
                // header lands in A1 and the third in C1.
                cell.CellReference = OpenXmlSharedFunctions.GetExcelColumnName(columnNames.Count) + "1";
                cell.CellValue = new CellValue(column.ColumnName);
                headerRow.AppendChild(cell);
            }
            sheetData.AppendChild(headerRow);
            foreach (DataRow dataRow in table.Rows)
            {
                Row row = new Row();
                foreach (string columnName in columnNames)
                {
                    Cell cell2 = new Cell();
                    cell2.DataType = CellValues.String;
                    // The column position is the name's index plus one, and the row number is the
                    // DataRow's index plus two to skip the header, so the first data row's third
                    // column is C2. IndexOf by name is unambiguous because a DataTable rejects
                    // duplicate column names.
                    cell2.CellReference = OpenXmlSharedFunctions.GetExcelColumnName(columnNames.IndexOf(columnName) + 1) + (table.Rows.IndexOf(dataRow) + 2);
                    // Values are stored as text through ToString, so numbers and dates arrive as
                    // strings formatted by the current culture, and DBNull becomes an empty
                    // string.
                    cell2.CellValue = new CellValue(dataRow[columnName].ToString());
                    row.AppendChild(cell2);
                }
                sheetData.AppendChild(row);
            }
        }
    }

    /// <summary>
    /// Writes one table as a single sheet with explicit A1-style cell references. The criteria
    /// table and stylesheet must be given together or not at all. The completion message appears
    /// only after the using block has disposed, and so saved, the document; a failure is shown
    /// with its message.
    /// </summary>
    public static void ExportDataTable(System.Data.DataTable dataTable, string path, System.Data.DataTable criteriaTable = null, Stylesheet stylesheet = null)
    {
        // Any exception, including a Create failure for an unusable path, is caught here and
        // shown, so callers never receive an exception from this method.
        try
        {
            // Styling needs both a criteria table and a stylesheet: exactly one of them warns and
            // returns before the file is created. Both null exports plain cells; both set adds
            // the styles part.
            if ((criteriaTable == null) != (stylesheet == null))
            {
                MessageBoxEx.Show("导出的数据非查询数据,不执行标色操作,禁止输入条件表格和样式", "警告!");
                return;
            }
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                document.WorkbookPart.Workbook = new Workbook();
                document.WorkbookPart.Workbook.Sheets = new Sheets();
                // Reached with one of the two set only if both are set, since a mismatch has
                // already returned above.
                if (criteriaTable != null && stylesheet != null)
                {
                    WorkbookStylesPart workbookStylesPart = workbookPart.AddNewPart<WorkbookStylesPart>();
                    workbookStylesPart.Stylesheet = stylesheet;
                    // Save writes the stylesheet XML into its part now, before the worksheet part
                    // is created.
                    workbookStylesPart.Stylesheet.Save();
                }
                WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
                SheetData sheetData = new SheetData();
                worksheetPart.Worksheet = new Worksheet(new OpenXmlElement[1] { sheetData });
                Sheets sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                string id = document.WorkbookPart.GetIdOfPart(worksheetPart);
                // Sheets was created empty just above, so this check finds no sheets and the
                // single sheet always gets id 1.
                uint sheetId = 1u;
                if (sheets.Elements<Sheet>().Count() > 0)
                {
                    sheetId = sheets.Elements<Sheet>().Select((Sheet sheet) => sheet.SheetId.Value).Max() + 1;
                }
                Sheet newSheet = new Sheet
                {
                    Id = id,
                    SheetId = sheetId,
                    Name = dataTable.TableName
                };
                sheets.Append(new OpenXmlElement[1] { newSheet });
                Row headerRow = new Row();
                List<string> columnNames = new List<string>();
                // Both counters are 1-based and together build each A1 reference; the header uses
                // row 1.
                int columnNumber = 1;
                int rowNumber = 1;
                foreach (DataColumn column in dataTable.Columns)
                {
                    columnNames.Add(column.ColumnName);
                    Cell cell = new Cell();
                    cell.CellValue = new CellValue(column.ColumnName);
                    cell.CellReference = OpenXmlSharedFunctions.GetExcelColumnName(columnNumber) + rowNumber;
                    cell.DataType = CellValues.String;
                    headerRow.AppendChild(cell);
                    columnNumber++;
                }
                sheetData.AppendChild(headerRow);
                // Moves past the header so the data rows start at row 2.
                rowNumber++;
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    Row row = new Row();
                    columnNumber = 1;
                    foreach (string columnName in columnNames)
                    {
                        Cell cell2 = new Cell();
                        cell2.DataType = CellValues.String;
                        cell2.CellValue = new CellValue(dataRow[columnName].ToString());
                        // columnNumber restarts at 1 for each data row and rowNumber counts rows after
                        // the header, so the first data row's second cell is "B2".
                        cell2.CellReference = OpenXmlSharedFunctions.GetExcelColumnName(columnNumber) + rowNumber;
                        row.AppendChild(cell2);
                        columnNumber++;
                    }
                    sheetData.AppendChild(row);
                    rowNumber++;
                }
            }
            MessageBoxEx.Show("导出结束, 导出至：" + path, "提示");
        }
        catch (System.Exception ex)
        {
            // Only the exception message is shown, with no stack trace, and the method then
            // returns normally.
            MessageBoxEx.Show(ex.Message, "警告!");
        }
    }

    /// <summary>
    /// Builds a complete stylesheet with one font, five fills, one empty border and four cell
    /// formats, and each Count attribute equals the number of children appended. A cell with
    /// StyleIndex 0 is plain, while StyleIndex 1, 2 or 3 selects fill 2, 3 or 4.
    /// </summary>
    private static Stylesheet CreateStylesheet()
    {
        Stylesheet stylesheet = new Stylesheet();
        // The x14ac prefix is declared and marked ignorable, so a reader that does not understand
        // that extension namespace can skip it instead of rejecting the file.
        stylesheet.MCAttributes = new MarkupCompatibilityAttributes
        {
            Ignorable = "x14ac"
        };
        stylesheet.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
        stylesheet.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");
        Fonts fonts = new Fonts
        {
            Count = 1u,
            KnownFonts = true
        };
        Font font = new Font();
        FontSize fontSize = new FontSize
        {
            Val = 11.0
        };
        Color color = new Color
        {
            Theme = 1u
        };
        FontName fontName = new FontName
        {
            Val = "等线"
        };
        FontFamilyNumbering fontFamilyNumbering = new FontFamilyNumbering
        {
            Val = 2
        };
        FontScheme fontScheme = new FontScheme
        {
            Val = FontSchemeValues.Minor
        };
        // Font children go in the order the schema sequence requires (size, color, name, family),
        // with the scheme appended last.
        font.Append(new OpenXmlElement[4] { fontSize, color, fontName, fontFamilyNumbering });
        font.Append(new OpenXmlElement[1] { fontScheme });
        fonts.Append(new OpenXmlElement[1] { font });
        Fills fills = new Fills
        {
            Count = 5u
        };
        // Fills 0 and 1 are the none and gray125 patterns. The solid fills therefore start at
        // index 2, the first FillId the cell formats below use.
        Fill fill = new Fill();
        PatternFill patternFill = new PatternFill
        {
            PatternType = PatternValues.None
        };
        fill.Append(new OpenXmlElement[1] { patternFill });
        Fill fill2 = new Fill();
        PatternFill patternFill2 = new PatternFill
        {
            PatternType = PatternValues.Gray125
        };
        fill2.Append(new OpenXmlElement[1] { patternFill2 });
        Fill fill3 = new Fill();
        PatternFill patternFill3 = new PatternFill
        {
            PatternType = PatternValues.Solid
        };
        // A solid fill takes its visible color from the ARGB foreground value.
        ForegroundColor foregroundColor = new ForegroundColor();
        foregroundColor.Rgb = "FFFFFF00";
        BackgroundColor backgroundColor = new BackgroundColor();
        backgroundColor.Indexed = 64u;
        patternFill3.Append(new OpenXmlElement[2] { foregroundColor, backgroundColor });
        fill3.Append(new OpenXmlElement[1] { patternFill3 });
        Fill fill4 = new Fill();
        PatternFill patternFill4 = new PatternFill
        {
            PatternType = PatternValues.Solid
        };
        ForegroundColor foregroundColor2 = new ForegroundColor();
        foregroundColor2.Rgb = "FF00FF00";
        BackgroundColor backgroundColor2 = new BackgroundColor();
        backgroundColor2.Indexed = 64u;
        patternFill4.Append(new OpenXmlElement[2] { foregroundColor2, backgroundColor2 });
        fill4.Append(new OpenXmlElement[1] { patternFill4 });
        Fill fill5 = new Fill();
        PatternFill patternFill5 = new PatternFill
        {
            PatternType = PatternValues.Solid
        };
        ForegroundColor foregroundColor3 = new ForegroundColor();
        foregroundColor3.Rgb = "FFFF1493";
        BackgroundColor backgroundColor3 = new BackgroundColor();
        backgroundColor3.Indexed = 64u;
        patternFill5.Append(new OpenXmlElement[2] { foregroundColor3, backgroundColor3 });
        fill5.Append(new OpenXmlElement[1] { patternFill5 });
        // Appending the five fills together sets their indexes 0 to 4, matching Count = 5.
        fills.Append(new OpenXmlElement[5] { fill, fill2, fill3, fill4, fill5 });
        Borders borders = new Borders
        {
            Count = 1u
        };
        Border border = new Border();
        LeftBorder leftBorder = new LeftBorder();
        RightBorder rightBorder = new RightBorder();
        TopBorder topBorder = new TopBorder();
        BottomBorder bottomBorder = new BottomBorder();
        DiagonalBorder diagonalBorder = new DiagonalBorder();
        border.Append(new OpenXmlElement[5] { leftBorder, rightBorder, topBorder, bottomBorder, diagonalBorder });
        borders.Append(new OpenXmlElement[1] { border });
        // The single cell style format at index 0 is the base that each cell format's FormatId 0
        // points to. CellStyles below names it as builtin style 0.
        CellStyleFormats cellStyleFormats = new CellStyleFormats
        {
            Count = 1u
        };
        CellFormat cellFormat = new CellFormat
        {
            NumberFormatId = 0u,
            FontId = 0u,
            FillId = 0u,
            BorderId = 0u
        };
        cellStyleFormats.Append(new OpenXmlElement[1] { cellFormat });
        CellFormats cellFormats = new CellFormats
        {
            Count = 4u
        };
        // Format 0 has no fill, and a cell without a StyleIndex uses it.
        CellFormat cellFormat2 = new CellFormat
        {
            NumberFormatId = 0u,
            FontId = 0u,
            FillId = 0u,
            BorderId = 0u,
            FormatId = 0u
        };
        // ApplyFill marks this format's FillId as overriding the base style's fill; the same holds
        // for the two formats after it.
        CellFormat cellFormat3 = new CellFormat
        {
            NumberFormatId = 0u,
            FontId = 0u,
            FillId = 2u,
            BorderId = 0u,
            FormatId = 0u,
            ApplyFill = true
        };
        CellFormat cellFormat4 = new CellFormat
        {
            NumberFormatId = 0u,
            FontId = 0u,
            FillId = 3u,
            BorderId = 0u,
            FormatId = 0u,
            ApplyFill = true
        };
        CellFormat cellFormat5 = new CellFormat
        {
            NumberFormatId = 0u,
            FontId = 0u,
            FillId = 4u,
            BorderId = 0u,
            FormatId = 0u,
            ApplyFill = true
        };
        // Append order sets each format's index, which is the StyleIndex a cell must carry: 0 is
        // plain, 1 uses fill 2, 2 uses fill 3 and 3 uses fill 4.
        cellFormats.Append(new OpenXmlElement[1] { cellFormat2 });
        cellFormats.Append(new OpenXmlElement[1] { cellFormat3 });
        cellFormats.Append(new OpenXmlElement[1] { cellFormat4 });
        cellFormats.Append(new OpenXmlElement[1] { cellFormat5 });
        CellStyles cellStyles = new CellStyles
        {
            Count = 1u
        };
        CellStyle cellStyle = new CellStyle
        {
            Name = "常规",
            FormatId = 0u,
            BuiltinId = 0u
        };
        cellStyles.Append(new OpenXmlElement[1] { cellStyle });
        // DifferentialFormats and TableStyles are present with zero entries. The table and pivot
        // style names only set defaults.
        DifferentialFormats differentialFormats = new DifferentialFormats
        {
            Count = 0u
        };
        TableStyles tableStyles = new TableStyles
        {
            Count = 0u,
            DefaultTableStyle = "TableStyleMedium2",
            DefaultPivotStyle = "PivotStyleLight16"
        };
        // The extension adds a default slicer style under its own x14 namespace declaration; the
        // Uri string is kept exactly as given.
        StylesheetExtensionList stylesheetExtensionList = new StylesheetExtensionList();
        StylesheetExtension stylesheetExtension = new StylesheetExtension
        {
            Uri = "{EB79DEF2-80B8-43e5-95BD-54CBDDF9020C}"
        };
        stylesheetExtension.AddNamespaceDeclaration("x14", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
        DocumentFormat.OpenXml.Office2010.Excel.SlicerStyles slicerStyles = new DocumentFormat.OpenXml.Office2010.Excel.SlicerStyles
        {
            DefaultSlicerStyle = "SlicerStyleLight1"
        };
        stylesheetExtension.Append(new OpenXmlElement[1] { slicerStyles });
        stylesheetExtensionList.Append(new OpenXmlElement[1] { stylesheetExtension });
        // Children are appended in the order the stylesheet schema sequence expects (fonts, fills,
        // borders, formats, styles, then the rest), and a different order can make the file
        // invalid to readers.
        stylesheet.Append(new OpenXmlElement[1] { fonts });
        stylesheet.Append(new OpenXmlElement[1] { fills });
        stylesheet.Append(new OpenXmlElement[1] { borders });
        stylesheet.Append(new OpenXmlElement[1] { cellStyleFormats });
        stylesheet.Append(new OpenXmlElement[1] { cellFormats });
        stylesheet.Append(new OpenXmlElement[1] { cellStyles });
        stylesheet.Append(new OpenXmlElement[1] { differentialFormats });
        stylesheet.Append(new OpenXmlElement[1] { tableStyles });
        stylesheet.Append(new OpenXmlElement[1] { stylesheetExtensionList });
        return stylesheet;
    }
}
