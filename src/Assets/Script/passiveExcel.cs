/*
 * Loads the passive definitions from Excel/passive.xlsx under Application.dataPath.
 * readPassiveEcxel reads the workbook into a DataSet, then turns each row of the sheet "passive"
 * into a passiveInformation in allPassiveInformation, and each row of "mPassive" into one in
 * allMPassiveInformation. In both sheets row 0 names the columns and decides which field each cell
 * fills. passiveInformation is a plain record whose copy constructor duplicates all eight fields.
 */
using System.Collections.Generic;

/// <summary>
/// 被动信息
/// </summary>
public class passiveInformation
{
    public string ID;
    public string desc;
    public string eventType;
    public string eventParam;
    public string actionEffect;
    public int sameID;
    public int priority;
    public string picture;

    public passiveInformation()
    {
    }

    /// <summary>
    /// A null p throws NullReferenceException; strings are immutable, so the copy and p can be
    /// changed independently.
    /// </summary>
    public passiveInformation(passiveInformation p)
    {
        ID = p.ID;
        desc = p.desc;
        eventType = p.eventType;
        eventParam = p.eventParam;
        actionEffect = p.actionEffect;
        sameID = p.sameID;
        priority = p.priority;
        picture = p.picture;
    }
}

/// <summary>
/// 从Excel表格中读取被动信息
/// </summary>
public class passiveExcel
{
    string filePath;   //路径
    /// <summary>
    /// Both lists are only appended to, never cleared, so a second readPassiveEcxel call adds every
    /// row again.
    /// </summary>
    public List<passiveInformation> allPassiveInformation = new List<passiveInformation>(); //所有passive信息
    public List<passiveInformation> allMPassiveInformation = new List<passiveInformation>(); //所有mPassive信息

    public void readPassiveEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/passive.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        // The DataSet already holds the whole workbook, so the loops below no longer need the
        // file.
        fileStream.Close();

        {
            // Tables gives null for a sheet the workbook lacks, so these lines then throw; a
            // missing mPassive sheet throws only after allPassiveInformation is filled.
            int columnCount = dataSet.Tables["passive"].Columns.Count;
            int rowCount = dataSet.Tables["passive"].Rows.Count;

            // Row 1 is skipped as well as the header row, so a sheet of 5 rows yields entries from
            // rows 2, 3 and 4.
            for (int i = 2; i < rowCount; i++)
            {
                passiveInformation t = new passiveInformation(); //passive信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["passive"].Rows[i][j].ToString();
                    // Matching by header text lets columns appear in any order; a header with no
                    // case is ignored.
                    switch (dataSet.Tables["passive"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "desc":
                            t.desc = value;
                            break;
                        case "eventType":
                            t.eventType = value;
                            break;
                        case "eventParam":
                            t.eventParam = value;
                            break;
                        case "actionEffect":
                            t.actionEffect = value;
                            break;
                        case "sameID":
                            // Empty cells (DBNull also gives "") leave 0; non-integer text gives 0
                            // as well, since TryParse writes 0 when it fails.
                            if (value != "") int.TryParse(value, out t.sameID);
                            break;
                        case "priority":
                            if (value != "") int.TryParse(value, out t.priority);
                            break;
                        case "picture":
                            // An empty cell leaves picture null; otherwise "a" becomes
                            // "passive/a".
                            if (value != "") t.picture = "passive/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allPassiveInformation.Add(t);
            }
        }

        {
            int columnCount = dataSet.Tables["mPassive"].Columns.Count;
            int rowCount = dataSet.Tables["mPassive"].Rows.Count;

            // Same parsing as the passive block, so a change to one needs the same change here.
            for (int i = 2; i < rowCount; i++)
            {
                passiveInformation t = new passiveInformation(); //mPassive信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["mPassive"].Rows[i][j].ToString();
                    switch (dataSet.Tables["mPassive"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "desc":
                            t.desc = value;
                            break;
                        case "eventType":
                            t.eventType = value;
                            break;
                        case "eventParam":
                            t.eventParam = value;
                            break;
                        case "actionEffect":
                            t.actionEffect = value;
                            break;
                        case "sameID":
                            if (value != "") int.TryParse(value, out t.sameID);
                            break;
                        case "priority":
                            if (value != "") int.TryParse(value, out t.priority);
                            break;
                        case "picture":
                            if (value != "") t.picture = "passive/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allMPassiveInformation.Add(t);
            }
        }
    }
}
