using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet
using System.IO;

/// <summary>
/// One row of the award sheet. Integer fields are 0 when their cell is empty or not a whole number.
/// The fields ending in P hold the raw cell text.
/// </summary>
public class awardInformation
{
    public int chapter;
    public int type;
    public int level;
    public int gold1;
    public int gold2;
    public string cardQualityP;
    public int cardUpP;
    public string attrQualityP;
    public string itemQualityP;
}

public class awardExcel
{
    private string filePath;

    public List<awardInformation> allAwardInformation=new List<awardInformation>();

    /// <summary>
    /// Appends to allAwardInformation on every call, so a second call duplicates every row. A
    /// workbook without a sheet named award makes Tables["award"] null, and the next line throws.
    /// </summary>
    public void readExcel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/award.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        // AsDataSet pulls every cell into memory, so the file can be closed before parsing.
        DataSet result = excelReader.AsDataSet();
        stream.Close();
        int columns = result.Tables["award"].Columns.Count;
        int rows = result.Tables["award"].Rows.Count;

        // Row 0 supplies the column names and row 1 is never read, so data starts at row 2. Blank
        // rows still produce an entry with default values.
        for (int i = 2; i < rows; ++i)
        {
            awardInformation award = new awardInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["award"].Rows[i][j].ToString();
                // Cells are matched by header text, so column order does not matter and unknown
                // headers are ignored.
                switch (result.Tables["award"].Rows[0][j].ToString())
                {
                    case "chapter":
                        if (s != null)
                        {
                            // An empty cell reads as "", and TryParse then writes 0.
                            int.TryParse(s, out award.chapter);
                        }
                        break;
                    case "type":
                        if (s != null)
                        {
                            int.TryParse(s, out award.type);
                        }
                        break;
                    case "level":
                        if (s != null)
                        {
                            int.TryParse(s, out award.level);
                        }
                        break;
                    case "gold1":
                        if (s != null)
                        {
                            int.TryParse(s, out award.gold1);
                        }
                        break;
                    case "gold2":
                        if (s != null)
                        {
                            int.TryParse(s, out award.gold2);
                        }
                        break;
                    case "cardQualityP":
                        award.cardQualityP = s;
                        break;
                    case "cardUpP":
                        if (s != null)
                        {
                            int.TryParse(s, out award.cardUpP);
                        }
                        break;
                    case "attrQualityP":
                        award.attrQualityP = s;
                        break;
                    case "itemQualityP":
                        award.itemQualityP = s;
                        break;
                }
            }
            allAwardInformation.Add(award);
        }
    }
}
