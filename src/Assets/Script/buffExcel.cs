/*
 * Loads buff definitions from the buff sheet of Excel/buff.xlsx under Application.dataPath into a
 * list of buffInformation records. readBuffEcxel opens the workbook and reads it whole into a
 * DataSet. It then treats row 0 as column headers and turns each row from index 2 onward into one
 * record, matching each cell to a field by its header text. The copy constructor copies every
 * field one by one, so a caller can reassign fields on its copy without touching the loaded entry.
 */
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet
using System.IO;
using UnityEngine.UI;
using UnityEngine;

public class buffInformation
{
    public string ID;
    public string desc;
    public string type;
    public int buffclass;
    public int duration;
    /// <summary>
    /// Defaults to true; the reader sets it false only when the cell reads exactly "false", so an
    /// empty cell or "FALSE" leaves it true.
    /// </summary>
    public bool dispel=true;
    public int sameID;
    public string attrID;
    public int attrValue;
    public string passive;
    public int endType;
    public int endTypeParam;
    public string picture;
    public buffInformation()
    {
    }
    public buffInformation(buffInformation b)
    {
        ID = b.ID;
        desc = b.desc;
        type = b.type;
        buffclass = b.buffclass;
        duration = b.duration;
        dispel = b.dispel;
        sameID = b.sameID;
        attrID = b.attrID;
        attrValue = b.attrValue;
        passive = b.passive;
        endType = b.endType;
        endTypeParam = b.endTypeParam;
        picture = b.picture;

    }
}

public class buffExcel
{
    private string filePath;
    /// <summary>
    /// readBuffEcxel adds to this list without clearing it, so a second call appends a second copy
    /// of every row.
    /// </summary>
    public List<buffInformation> allBuffInformation = new List<buffInformation>();
    public void readBuffEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/buff.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        // AsDataSet pulls the whole workbook into memory, which is why the stream can be closed
        // before any row is walked.
        DataSet result = excelReader.AsDataSet();
        stream.Close();
        int columns = result.Tables["buff"].Columns.Count;
        int rows = result.Tables["buff"].Rows.Count;
        // Row 0 supplies header names and row 1 is never read, so data starts at index 2; a sheet
        // with two or fewer rows yields an empty list.
        for (int i = 2; i < rows; ++i)
        {
            buffInformation buff = new buffInformation();
            for (int j = 0; j < columns; j++)
            {
                // An empty cell converts to an empty string here, so string fields get "" rather
                // than null, and numeric fields parse to 0.
                string s=result.Tables["buff"].Rows[i][j].ToString();
                // Columns are matched by exact, case-sensitive header text, so column order is
                // free and a header with no matching case is ignored.
                switch (result.Tables["buff"].Rows[0][j].ToString())
                {
                    case "ID":
                        buff.ID = s;
                        break;
                    case "desc":
                        buff.desc = s;
                        break;
                    case "type":
                        buff.type = s;
                        break;
                    case "buffclass":
                        // TryParse writes 0 into the field when the text is not a whole number;
                        // for example, "3.5" and "" both give 0.
                        int.TryParse(s, out buff.buffclass);
                        break;
                    case "duration":
                        int.TryParse(s, out buff.duration);
                        break;
                    case "dispel":
                        if (s == "false")
                        {
                            buff.dispel = false;
                        }
                        break;
                    case "sameID":
                        int.TryParse(s, out buff.sameID);
                        break;
                    case "attrID":
                        buff.attrID = s;
                        break;
                    case "attrValue":
                        if (s != "")
                        {
                            int.TryParse(s, out buff.attrValue);
                        }
                        break;
                    case "passive":
                        buff.passive = s;
                        break;
                    case "endType":
                        if (s != "")
                        {
                            int.TryParse(s, out buff.endType);
                        }
                        break;
                    case "endTypeParam":
                        if (s != "")
                        {
                            int.TryParse(s, out buff.endTypeParam);
                        }
                        break;
                    case "picture":
                        if (s != "")
                        {
                           // Only non-empty names get the buff/ folder prefix, so "x" becomes
                           // "buff/x"; an empty cell leaves picture null.
                           buff.picture = "buff/"+s;
                        }
                        break;
                }
            }
            allBuffInformation.Add(buff);
        }
    }
}
