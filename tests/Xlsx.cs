// Writes a small .xlsx (inline string cells) for the readers' tests.
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;

public static class Xlsx
{
    /// <summary>
    /// Each tuple becomes one worksheet, in the given order; its rows become rows 1, 2 and so on,
    /// and each cell an inline string, so no shared strings part is needed.
    /// </summary>
    public static void Write(string path, params (string name, string[][] rows)[] sheets)
    {
        // The parent folder is created first, since ZipFile.Open does not create missing
        // directories.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
        string ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        // The content types part, root relationships, workbook and workbook relationships must
        // agree: sheet i becomes part sheetN, relationship rIdN and sheetId N, with N = i + 1.
        Entry(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
            + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
            + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
            + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
            + string.Concat(sheets.Select((s, i) => "<Override PartName=\"/xl/worksheets/sheet" + (i + 1) + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"))
            + "</Types>");
        Entry(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
            + "<Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
        Entry(zip, "xl/workbook.xml", "<workbook xmlns=\"" + ns + "\" xmlns:r=\"" + rel + "\"><sheets>"
            + string.Concat(sheets.Select((s, i) => "<sheet name=\"" + s.name + "\" sheetId=\"" + (i + 1) + "\" r:id=\"rId" + (i + 1) + "\"/>"))
            + "</sheets></workbook>");
        Entry(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
            + string.Concat(sheets.Select((s, i) => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet" + (i + 1) + ".xml\"/>"))
            + "</Relationships>");
        // A cell reference is the letter 'A' plus the cell's index, then the row number; for
        // example the third cell of the second row is C2. SecurityElement.Escape keeps characters
        // such as <, & and quotes from breaking the XML.
        for (int i = 0; i < sheets.Length; i++)
            Entry(zip, "xl/worksheets/sheet" + (i + 1) + ".xml", "<worksheet xmlns=\"" + ns + "\"><sheetData>"
                + string.Concat(sheets[i].rows.Select((r, y) => "<row r=\"" + (y + 1) + "\">"
                    + string.Concat(r.Select((c, x) => "<c r=\"" + (char)('A' + x) + (y + 1) + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape(c) + "</t></is></c>"))
                    + "</row>"))
                + "</sheetData></worksheet>");
    }

    static void Entry(ZipArchive zip, string name, string xml)
    {
        using StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open());
        // Each part starts with the XML declaration; disposing the writer at the end of the method
        // flushes the entry before the archive is closed.
        w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
    }
}
