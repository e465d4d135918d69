/*
 * Loads monster group rows from the mCombination sheet of Excel/mCombination.xlsx under
 * Application.dataPath into allmCombination. readExcel reads the workbook into a DataSet, uses row
 * 0 as column headers, skips row 1, and turns each row from index 2 on into one mCombination whose
 * fields are chosen by header text.
 */
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet
using System.IO;

public class mCombination
{
    public string ID;
    public int chapter;
    public int type;
    public int level;
    public string monsterIDList;
    public mCombination()
    {
    }
}

public class mCombinationExcel
{
    private string filePath;

    /// <summary>
    /// readExcel appends to this list without clearing it.
    /// </summary>
    public List<mCombination> allmCombination = new List<mCombination>();

    public void readExcel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/mCombination.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        stream.Close();
        int columns = result.Tables["mCombination"].Columns.Count;
        int rows = result.Tables["mCombination"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            mCombination one = new mCombination();
            for (int j = 0; j < columns; j++)
            {
                string s = result.Tables["mCombination"].Rows[i][j].ToString();
                switch (result.Tables["mCombination"].Rows[0][j].ToString())
                {
                    case "ID":
                        one.ID = s;
                        break;
                    case "chapter":
                        // Empty cells come through as "", so TryParse runs, and chapter, type and
                        // level each fall back to 0 on empty or non-numeric text.
                        if (s != null)
                        {
                            int.TryParse(s, out one.chapter);
                        }
                        break;
                    case "type":
                        if (s != null)
                        {
                            int.TryParse(s, out one.type);
                        }
                        break;
                    case "level":
                        if (s != null)
                        {
                            int.TryParse(s, out one.level);
                        }
                        break;
                    case "monsterIDList":
                        // Kept as the raw cell text; any splitting into single monster IDs is left
                        // to callers.
                        one.monsterIDList = s;
                        break;

                }
            }
            allmCombination.Add(one);
        }
    }
}
